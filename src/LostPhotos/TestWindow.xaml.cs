/*
 * A WPF window with no logic beyond loading its XAML-defined layout.
 */
namespace LostPhotos { 
using System.Windows; 
  
public partial class TestWindow : Window { 
	 
    public TestWindow() { 
        // Builds the window's controls from its markup.
        this.InitializeComponent(); 
    } 
} 
} 
