/*
 * Stores the controller given at construction. Its click handlers open panels by id through the
 * controller's main view, and its hover handlers underline a hyperlink only while the pointer is
 * over it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Documents;
namespace dcb_extractor_wda.view
{
  public partial class Panel_ProjectProperties_CustomPart : UserControl

  {
    dgd_base_syrenix.main.MainController_mdsk mMainController = null;

    /// <summary>
    /// InitializeComponent runs before the controller is stored, and every click handler
    /// dereferences mMainController, so the controller must not be null.
    /// </summary>
    public Panel_ProjectProperties_CustomPart(dgd_base_syrenix.main.MainController_mdsk aMainController)
    {
      this.InitializeComponent();
      mMainController = aMainController;
    }

    /// <summary>
    /// Refresh keeps no state and changes nothing in this part.
    /// </summary>
    public void Refresh()
    {
    }

    private void Hyperlink_MouseEnter(object sender, EventArgs e)
    {
      Hyperlink oHyperlink = (Hyperlink) sender;
      oHyperlink.TextDecorations = TextDecorations.Underline;
    }

    private void Hyperlink_MouseLeave(object sender, EventArgs e)
    {
      Hyperlink oHyperlink = (Hyperlink) sender;
      // Setting the decorations to null removes the underline added on mouse enter.
      oHyperlink.TextDecorations = null;
    }

    private void MenuItem_Project_Start_Click(object sender, RoutedEventArgs e)
    {
      mMainController.MainView.ShowPanel("10428", true, true, false, new object[0]);
    }

    private void Hyperlink_Project_Close_Click(object sender, RoutedEventArgs e)
    {
      mMainController.MainView.ShowPanel("10437", true, false, false, new object[0]);
    }

    private void Hyperlink_Project_ViewResults_Click(object sender, RoutedEventArgs e)
    {
      mMainController.MainView.ShowPanel("10523", true, true, true, new object[0]);
    }
  }
}
