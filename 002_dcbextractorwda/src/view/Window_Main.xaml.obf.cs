/*
 * Builds the main window. It fills in a product description, creates one main controller from that
 * description and this window, and assigns the main view's image set. It then initializes the
 * controller, registers four studio panels with its main view and places that view in the root
 * grid. MainView is first used only after Initialize, and each panel is given the same controller
 * instance.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Reflection;

using dgd_base_syrenix.classes.io;
using dgd_base_syrenix.dialogs;
using dgd_base_syrenix.dialogs.messageBox;
using dgd_base_syrenix.main;
using dgd_base_syrenix.objects.docomBase;
using dgd_base_syrenix.panels.context;
using dgd_base_syrenix.panels.dcb_compare;
using dgd_base_syrenix.panels.hidden.database;
using dgd_base_syrenix.panels.reports;
using dgd_base_syrenix.panels.settings;
using dgd_base_syrenix.panels.studio.documentTemplates;
using dgd_base_syrenix.panels.studio.documentTemplates.textTable;
using dgd_base_syrenix.panels.studio.operationRules;
using dgd_base_syrenix.panels.studio.operationRules.classDesigner;
using dgd_base_syrenix.panels.studio.operationRules.mapping;

using swh_security_blb.classes;
namespace dcb_extractor_wda.view
{
  public partial class Window_Main : Window
  {
    MainController_mdsk mMainController = null;

    public Window_Main()
         : this(null)
    {
    }

    public Window_Main(string aFilePath)
    {
      InitializeComponent();

      // Version is read from the entry assembly at run time, so it tracks the built assembly
      // instead of a fixed string.
      ProductInformation mProductInformation = new ProductInformation()
      {
        Name = "Document Carbon Copy Extractor WDA"
        ,
        Version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString()
        ,
        Company = "Fabrikam Group"
        ,
        CompanyUrl = "http://www.fabrikam.example"
        ,
        CopyrightYear = "2008 - 2014"
        ,
        CopyrightStatement = "Copyright ©  Fabrikam Group"
        ,
        ProductPurchaseUrl = "http://purchase.fabrikam.example"
        ,
        HelpFileName = "help.htm"
        ,
        MajorUpdateLevel = 1
        ,
        VersioningInformationFileUri = "http://apps.fabrikam.example/version/DCCWDA/versioning.xml"
        ,
        AffiliateNetwork = ProductInformation.ProductAffiliateNetwork.JalleVelHoldingAB
      };

        mMainController = new MainController_mdsk(
        this
        , dgd_base_syrenix.main.ApplicationKind.eWDA
        , mProductInformation
        , "W.D.A. - Document Extractor"
        , "wda_extractor"
        );

      // The image set is assigned before Initialize, so it is already in place when initialization
      // runs.
      mMainController.ImageSourceSet_MainView = new dgd_base_syrenix.main.MainController_mdsk.MainView_ImageSourceSet()
      {
        Source_BackgroundLogo = new BitmapImage(new Uri(""))
        , Source_Back = new BitmapImage(new Uri(""))
        , Source_BackDisabled = new BitmapImage(new Uri(""))
        , Source_Forward = new BitmapImage(new Uri(""))
        , Source_ForwardDisabled = new BitmapImage(new Uri(""))
        , Source_Home = new BitmapImage(new Uri(""))
        , Source_HomeDisabled = new BitmapImage(new Uri(""))
      };

      mMainController.Initialize();

      // These four panels all receive the same controller that owns the main view they are added
      // to.
      mMainController.MainView.AddPanel(new dgd_base_syrenix.panels.studio.operationRules.Panel_OperationRules(mMainController));
      mMainController.MainView.AddPanel(new dgd_base_syrenix.panels.studio.documentTemplates.Panel_DocumentTemplates(mMainController));
      mMainController.MainView.AddPanel(new dgd_base_syrenix.panels.studio.documentTemplates.textTable.Panel_DocumentTemplate_TextTable_View(mMainController));
      mMainController.MainView.AddPanel(new dgd_base_syrenix.panels.studio.operationRules.mapping.Panel_OperationRule_Mapping_TextTable_View(mMainController));

      // Grid_Root is empty in the markup, so the main view becomes the window's only content.
      Grid_Root.Children.Add(mMainController.MainView);
    }
  }
}
