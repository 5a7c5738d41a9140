using System.ComponentModel;
using System.ComponentModel.Design;

namespace Facebook.Winforms.Components
{
    /// <summary>
    /// Designer action list of the Facebook component
    /// </summary>
    class FacebookServiceDesignerActionList : DesignerActionList
    {
        public FacebookServiceDesignerActionList( IComponent component ) : base( component )
        {
        }
    }
}
