/*
 * Supplies the design-time smart-tag actions for a component: the ActionLists getter builds a
 * collection holding one FacebookServiceDesignerActionList bound to the designed Component, and
 * caches it.
 */
using System.ComponentModel.Design;

namespace Facebook.Winforms.Components
{
    /// <summary>
    /// Facebook Designer
    /// </summary>
    class FacebookServiceDesigner : ComponentDesigner
    {
        private DesignerActionListCollection _dalc;

        /// <summary>
        /// Gets the Designer ActionLists
        /// </summary>
        /// <value>The action lists.</value>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The collection is built on the first get only, so every later call returns the
                // same instance.
                if ( _dalc == null )
                {
                    var list = new DesignerActionListCollection();
                    list.Add( new FacebookServiceDesignerActionList( Component ) );
                    _dalc = list;
                }

                return _dalc;
            }
        }
    }
}
