/*
 * A project menu of two hyperlinks that open panels by id through the main view of the controller
 * passed in. Refresh bolds whichever link matches the active panel name read from that view. It
 * reads the view at call time, so it must run again after navigation for the bold state to stay
 * current. The hover handlers only toggle the underline.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Documents;
namespace dcb_extractor_wda.view
{
  public partial class Menu_Project_CustomPart : UserControl

  {
    dgd_base_syrenix.main.MainController_mdsk mMainController = null;

    public Menu_Project_CustomPart(dgd_base_syrenix.main.MainController_mdsk aMainController)
    {
      this.InitializeComponent();
      mMainController = aMainController;
    }

    public void Refresh()
    {
      // Both links are reset first, so at most one stays bold after each refresh.
      Hyperlink_Project_Process.FontWeight = FontWeights.Normal;
      Hyperlink_Project_ViewResults.FontWeight = FontWeights.Normal;
      // The title-2 navigation panel name takes precedence, and the current navigation panel name
      // is read only when it is empty.
      string panelName = mMainController.MainView.GetTitle2NavigationPanelName();
      if (panelName == "")
        panelName = mMainController.MainView.GetCurrentNavigationPanelName();
      var activePanelName = panelName;
      if (activePanelName == "10437")
      {
        Hyperlink_Project_Process.FontWeight = FontWeights.DemiBold;
      }
      else if (activePanelName == "10523")
      {
        Hyperlink_Project_ViewResults.FontWeight = FontWeights.DemiBold;
      }
    }

    private void Hyperlink_MouseEnter(object sender, EventArgs e)
    {
      Hyperlink oHyperlink = (Hyperlink) sender;
      oHyperlink.TextDecorations = TextDecorations.Underline;
    }

    private void Hyperlink_MouseLeave(object sender, EventArgs e)
    {
      Hyperlink oHyperlink = (Hyperlink) sender;
      oHyperlink.TextDecorations = null;
    }

    private void Hyperlink_Project_Process_Click(object sender, RoutedEventArgs e)
    {
      mMainController.MainView.ShowPanel("10437", true, true, false, new object[0]);
    }

    private void Hyperlink_Project_Close_Click(object sender, RoutedEventArgs e)
    {
      mMainController.MainView.ShowPanel("10457", true, false, false, new object[0]);
    }

    private void Hyperlink_Project_ViewResults_Click(object sender, RoutedEventArgs e)
    {
      // This passes the same id that Refresh compares for this link, so opening it makes this link
      // the bold one on the next refresh.
      mMainController.MainView.ShowPanel("10523", true, true, true, new object[0]);
    }
  }
}
