/*
 * Shows a two-pane summary of the licensing engine's products. The left grid lists every product,
 * and the right grid lists the licensing entities of the focused product, grouped by category.
 * Each row is wrapped in a grid item that shows the initial status and expiration right away. It
 * then computes the final values on a thread-pool task and raises PropertyChanged on the UI
 * synchronization context, so the bound grid repaints. The constructor's order matters: controls
 * are created first, then localized and configured, and only then filled with data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.SplitContainer;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.Engine.Common;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicenseManager.Common;
using NationalInstruments.LicenseManagement.LicenseManager.Controls;
using static NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexImageComboBoxEdit;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;
using NationalInstruments.LicenseManagement.UI.Properties;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
   [ExcludeFromCodeCoverage]
   internal class EmbMainProductView : EmbMainView
   {
      /// <summary>
      /// Binds one product to a row of the left grid and owns the list of license items shown on
      /// the right when this product is focused.
      /// </summary>
      private class ProductGridItem : INotifyPropertyChanged
      {
         private readonly IProduct product;
         private readonly string expirationInitial;
         /// <summary>
         /// Stays null until the background status load completes, so Status falls back to the
         /// initial value in the meantime.
         /// </summary>
         private LicensingStatus? statusFinal;
         private string expirationFinal;

         /// <summary>
         /// Static, so one resized copy of the default icon is built once and shared by every
         /// product without its own 32-pixel icon.
         /// </summary>
         private static Image DefaultProductIcon32 { get; } = 
            IconToBitmap(Resources.NIIcon, 32, 32);

         public ProductGridItem(IProduct product)
         {
            this.product = product;
            expirationInitial = GetExpirationDisplayString(this.product.ExpirationInitial);
            // Sorts by name ascending, then version descending, so "A 2.0" precedes "A 1.0", which
            // precedes "B 1.0". Each entry starts its own background loads as it is wrapped.
            LicensingEntities = new BindingList<LicenseGridItem>(product.LicensingEntities
               .OrderBy(item => item.SortableName)
               .ThenByDescending(item => item.SortableVersion)
               .Select(item => new LicenseGridItem(item))
               .ToList());

            // FromCurrentSynchronizationContext is read synchronously here, so the item must be
            // constructed on a thread that has a synchronization context, normally the UI thread,
            // or that call throws.
            LoadFinalStatusAsync().IgnoreAwaitTag();
            LoadExpirationAsync().IgnoreAwaitTag();
         }

         public event PropertyChangedEventHandler PropertyChanged;

         public string Name => product.DisplayString;
         
         public Image Icon => product.Icon32 ?? DefaultProductIcon32;
         
         /// <summary>
         /// Uses the final status, then the initial one, and otherwise int.MinValue cast to the
         /// enum when neither is known yet.
         /// </summary>
         public LicensingStatus Status => statusFinal ?? product.StatusInitial ?? (LicensingStatus)int.MinValue;
         
         /// <summary>
         /// Null when neither the initial nor the final expiration lies in the future.
         /// </summary>
         public string Expiration => expirationFinal ?? expirationInitial;
         
         public BindingList<LicenseGridItem> LicensingEntities { get; private set; }

         protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
         {
            PropertyChanged?.Invoke(this, e);
         }
         
         /// <summary>
         /// Picks the requested size from the icon, copies it to a bitmap, and disposes the
         /// temporary Icon; the bitmap outlives it.
         /// </summary>
         private static Bitmap IconToBitmap(Icon icon, int width, int height)
         {
            using (var sizedIcon = new Icon(icon, width, height))
               return sizedIcon.ToBitmap();
         }
         
         private async Task LoadFinalStatusAsync()
         {
            // The continuation has no continuation options, so it runs whether or not reading
            // product.Status threw; after a failure Status keeps showing the initial value. The
            // "Status" string must match the property name for binding to refresh.
            await Task.Factory.StartNew(() => statusFinal = product.Status, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith(
               task => OnPropertyChanged(new PropertyChangedEventArgs("Status")),
               TaskScheduler.FromCurrentSynchronizationContext());
         }
         
         private async Task LoadExpirationAsync()
         {                        
            await Task.Factory.StartNew(() => expirationFinal = GetExpirationDisplayString(product.Expiration), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith(
               task => OnPropertyChanged(new PropertyChangedEventArgs("Expiration")),
               TaskScheduler.FromCurrentSynchronizationContext());
         }
      }

      /// <summary>
      /// Follows the same two-stage pattern for one licensing entity, adding Category, which the
      /// license grid groups by.
      /// </summary>
      private class LicenseGridItem : INotifyPropertyChanged
      {
         private readonly ILicensingEntity licensingEntity;
         private readonly string expirationInitial;
         private LicensingStatus? statusFinal;
         private string expirationFinal;

         public LicenseGridItem(ILicensingEntity licensingEntity)
         {
            this.licensingEntity = licensingEntity;
            expirationInitial = GetExpirationDisplayString(licensingEntity.ExpirationInitial);
            LoadFinalStatusAsync().IgnoreAwaitTag();
            LoadExpirationAsync().IgnoreAwaitTag();
         }

         public event PropertyChangedEventHandler PropertyChanged;

         public string Name => licensingEntity.DisplayString;
         
         public LicenseCategory Category => licensingEntity.Category;
         
         public LicensingStatus Status => statusFinal ?? licensingEntity.StatusInitial ?? (LicensingStatus)int.MinValue;
         
         public string Expiration => expirationFinal ?? expirationInitial;

         protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
         {
            PropertyChanged?.Invoke(this, e);
         }
         
         private async Task LoadFinalStatusAsync()
         {
            await Task.Factory.StartNew(() => statusFinal = licensingEntity.Status, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith(
               task => OnPropertyChanged(new PropertyChangedEventArgs("Status")),
               TaskScheduler.FromCurrentSynchronizationContext());
         }
         
         private async Task LoadExpirationAsync()
         {
            await Task.Factory.StartNew(() => expirationFinal = GetExpirationDisplayString(licensingEntity.Expiration), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith(
               task => OnPropertyChanged(new PropertyChangedEventArgs("Expiration")),
               TaskScheduler.FromCurrentSynchronizationContext());
         }
      }

      /// <summary>
      /// Passed to the subscription notice panel as the event name for its hyperlink.
      /// </summary>
      private const string CeipPageName = "IXRIDEX Product Summary Page";

      private IContainer components;
      private SubscriptionNoticePanel subscriptionNoticePanel;
      private IxridexSplitContainerControl splitContainerControl;
      private IxridexGridControl gridProducts;
      private IxridexAdvBandedGridView viewProducts;
      private IxridexGridControl gridLicenses;
      private IxridexGridView viewLicenses;
      private IxridexGridColumn colLicenseCategory;
      private IxridexRepositoryItemImageComboBox icboLicenseCategory;
      private IxridexGridColumn colLicenseStatus;
      private IxridexRepositoryItemImageComboBox icboLicenseStatus;
      private IxridexGridColumn colLicenseName;
      private IxridexGridColumn colLicenseExpiration;
      private IxridexGridBand bandProductIcon;
      private IxridexBandedGridColumn colProductIcon;
      private IxridexGridBand bandProductInfo;
      private IxridexBandedGridColumn colProductName;
      private IxridexBandedGridColumn colProductStatus;
      private IxridexRepositoryItemImageComboBox icboProductStatus;
      private IxridexBandedGridColumn colProductExpiration;
      private IxridexGridColumn colLicenseInfoIcon;

      /// <summary>
      /// TimeSpan.Days truncates, so an expiration 36 hours ahead yields 1. A date at or before
      /// now, or no date at all, yields null.
      /// </summary>
      private static string GetExpirationDisplayString(DateTimeOffset? date)
      {
         //Returns the number of days remaining unless the value is not set or it is in the past
         return (date.HasValue && date.Value > DateTimeOffset.Now) ? Localizer.GetFormattedNumericString("Global.DaysRemaining", date.Value.Subtract(DateTimeOffset.Now).Days) : null;
      }

      public EmbMainProductView(Control parent)
      : base(parent)
      {
         InitializeComponent();

         // Forces both grids to finish initializing before localization and the column settings
         // below touch them.
         gridProducts.ForceInitialize();
         gridLicenses.ForceInitialize();
         
         Localizer.LocalizeUserControl(this);

         subscriptionNoticePanel.CeipHyperlinkEventName = CeipPageName;

         Repository.ConfigureEnumComboBox<LicensingStatus>(icboProductStatus, true);
         Repository.ConfigureEnumComboBox<LicensingStatus>(icboLicenseStatus, true);
         Repository.ConfigureEnumComboBox<LicenseCategory>(icboLicenseCategory, false);
         colProductName.AppearanceCell.Font = ControlUtils.SemiboldFontSize12;
         colProductStatus.AppearanceCell.Font = ControlUtils.DefaultSemiboldFont;
         // Builds an italic variant of the cell's current font and keeps its family and size.
         colProductExpiration.AppearanceCell.Font = new Font(colProductExpiration.AppearanceCell.Font, FontStyle.Italic);
         colLicenseExpiration.AppearanceCell.Font = new Font(colLicenseExpiration.AppearanceCell.Font, FontStyle.Italic);

         splitContainerControl.RestorePosition(restoreSize: true);

         // Runs last so rows are bound only after the columns and combo boxes are configured.
         LoadProducts();
      }

      private void LoadProducts()
      {
         // Checks that MetaDataOrigin still has the assumed count of three members.
         Logger.AssertAssumedEnumValueCount(typeof(MetaDataOrigin), 3);

         var productGridItems = new BindingList<ProductGridItem>(LicensingEngine.Products
            .OrderBy(product => product.SortableName)
            .ThenByDescending(product => product.SortableVersion)
            .Select(product => new ProductGridItem(product))
            .ToList());
         gridProducts.DataSource = productGridItems;

         // BindingList raises ListChanged when an item fires PropertyChanged. When a product's
         // status or expiration arrives later, the license expiration column is refitted.
         productGridItems.ListChanged += delegate
         {
            BestFitLicensesGrid();
         };
      }

      /// <summary>
      /// Binds the product's own BindingList, so license rows keep updating as their background
      /// loads finish.
      /// </summary>
      private void LoadLicenses(ProductGridItem product)
      {
         viewLicenses.ViewCaption = product.Name;
         gridLicenses.DataSource = product.LicensingEntities;
         BestFitLicensesGrid();
      }

      /// <summary>
      /// BestFit cannot resize a fixed-width column, so the fixed width is lifted, the column is
      /// fitted to its current text, and then locked again.
      /// </summary>
      private void BestFitLicensesGrid()
      {
         colLicenseExpiration.OptionsColumn.FixedWidth = false;
         colLicenseExpiration.BestFit();
         colLicenseExpiration.OptionsColumn.FixedWidth = true;
      }

      /// <summary>
      /// GetRow yields no ProductGridItem for handles without a data row, and the pattern match
      /// skips those so the license pane keeps its last product.
      /// </summary>
      private void ViewProducts_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
      {
         if (viewProducts.GetRow(e.FocusedRowHandle) is ProductGridItem product)
         {
            LoadLicenses(product);
         }
      }

      /// <summary>
      /// Disposes components only on an explicit dispose, never from the finalizer path.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Fields are created, BeginInit/SuspendLayout run, properties are set, and then
      /// EndInit/ResumeLayout close in that order. The product view uses an icon band spanning two
      /// rows, with the name on row 0 and status and expiration on row 1. The license view groups
      /// by category, and "{1}" shows only the group value. The notice panel is added last so it
      /// docks to the top before the split container fills the remaining space.
      /// </summary>
      private void InitializeComponent()
      {
         subscriptionNoticePanel = new SubscriptionNoticePanel();
         splitContainerControl = new IxridexSplitContainerControl();
         gridProducts = new IxridexGridControl();
         viewProducts = new IxridexAdvBandedGridView();
         bandProductIcon = new IxridexGridBand();
         colProductIcon = new IxridexBandedGridColumn();
         bandProductInfo = new IxridexGridBand();
         colProductName = new IxridexBandedGridColumn();
         colProductStatus = new IxridexBandedGridColumn();
         icboProductStatus = new IxridexRepositoryItemImageComboBox();
         colProductExpiration = new IxridexBandedGridColumn();
         gridLicenses = new IxridexGridControl();
         viewLicenses = new IxridexGridView();
         colLicenseCategory = new IxridexGridColumn();
         icboLicenseCategory = new IxridexRepositoryItemImageComboBox();
         colLicenseStatus = new IxridexGridColumn();
         icboLicenseStatus = new IxridexRepositoryItemImageComboBox();
         colLicenseName = new IxridexGridColumn();
         colLicenseExpiration = new IxridexGridColumn();
         colLicenseInfoIcon = new IxridexGridColumn();
         ((ISupportInitialize)splitContainerControl).BeginInit();
         splitContainerControl.SuspendLayout();
         ((ISupportInitialize)gridProducts).BeginInit();
         ((ISupportInitialize)viewProducts).BeginInit();
         ((ISupportInitialize)icboProductStatus).BeginInit();
         ((ISupportInitialize)gridLicenses).BeginInit();
         ((ISupportInitialize)viewLicenses).BeginInit();
         ((ISupportInitialize)icboLicenseCategory).BeginInit();
         ((ISupportInitialize)icboLicenseStatus).BeginInit();
         SuspendLayout();
         // 
         // subscriptionNoticePanel
         // 
         subscriptionNoticePanel.Dock = DockStyle.Top;
         subscriptionNoticePanel.Location = new Point(0, 0);
         subscriptionNoticePanel.Name = "subscriptionNoticePanel";
         subscriptionNoticePanel.Size = new Size(500, 25);
         subscriptionNoticePanel.TabIndex = 1;
         // 
         // splitContainerControl
         // 
         splitContainerControl.Dock = DockStyle.Fill;
         splitContainerControl.Location = new Point(0, 0);
         splitContainerControl.Name = "splitContainerControl";
         splitContainerControl.Panel1.Controls.Add(gridProducts);
         splitContainerControl.Panel2.Controls.Add(gridLicenses);
         splitContainerControl.Size = new Size(700, 375);
         splitContainerControl.SplitterPosition = 340;
         splitContainerControl.TabIndex = 0;
         splitContainerControl.Text = "splitContainerControl";
         splitContainerControl.Padding = new Padding(0, 6, 0, 0);
         // 
         // gridProducts
         // 
         gridProducts.Dock = DockStyle.Fill;
         gridProducts.Location = new Point(0, 0);
         gridProducts.MainView = viewProducts;
         gridProducts.Name = "gridProducts";
         gridProducts.RepositoryItems.AddRange(new RepositoryItem[] { icboProductStatus });
         gridProducts.Size = new Size(340, 375);
         gridProducts.TabIndex = 0;
         gridProducts.ViewCollection.AddRange(new BaseView[] { viewProducts });
         // 
         // viewProducts
         // 
         viewProducts.Bands.AddRange(new GridBand[] { bandProductIcon, bandProductInfo });
         viewProducts.Columns.AddRange(new BandedGridColumn[] { colProductIcon, colProductName, colProductStatus, colProductExpiration });
         viewProducts.GridControl = gridProducts;
         viewProducts.Name = "viewProducts";
         viewProducts.OptionsView.ShowBands = false;
         viewProducts.OptionsView.ShowColumnHeaders = false;
         viewProducts.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
         viewProducts.OptionsView.ShowVerticalLines = DefaultBoolean.False;
         viewProducts.RowHeight = 24;
         viewProducts.RowSeparatorHeight = 4;
         viewProducts.FocusedRowChanged += ViewProducts_FocusedRowChanged;
         // 
         // bandProductIcon
         // 
         bandProductIcon.Caption = "bandProductIcon";
         bandProductIcon.Columns.Add(colProductIcon);
         bandProductIcon.Name = "bandProductIcon";
         bandProductIcon.OptionsBand.FixedWidth = true;
         bandProductIcon.ResourceLookupString = "Global.EmptyString";
         bandProductIcon.VisibleIndex = 0;
         bandProductIcon.Width = 40;
         // 
         // colProductIcon
         // 
         colProductIcon.Caption = "colProductIcon";
         colProductIcon.FieldName = "Icon";
         colProductIcon.Name = "colProductIcon";
         colProductIcon.ResourceLookupString = "Global.EmptyString";
         colProductIcon.RowCount = 2;
         colProductIcon.Visible = true;
         colProductIcon.Width = 40;
         // 
         // bandProductInfo
         // 
         bandProductInfo.Caption = "bandProductInfo";
         bandProductInfo.Columns.Add(colProductName);
         bandProductInfo.Columns.Add(colProductStatus);
         bandProductInfo.Columns.Add(colProductExpiration);
         bandProductInfo.Name = "bandProductInfo";
         bandProductInfo.ResourceLookupString = "Global.EmptyString";
         bandProductInfo.VisibleIndex = 1;
         bandProductInfo.Width = 298;
         // 
         // colProductName
         // 
         colProductName.Caption = "colProductName";
         colProductName.FieldName = "Name";
         colProductName.Name = "colProductName";
         colProductName.ResourceLookupString = "Global.EmptyString";
         colProductName.Visible = true;
         colProductName.Width = 298;
         // 
         // colProductStatus
         // 
         colProductStatus.Caption = "colProductStatus";
         colProductStatus.ColumnEdit = icboProductStatus;
         colProductStatus.FieldName = "Status";
         colProductStatus.Name = "colProductStatus";
         colProductStatus.OptionsColumn.FixedWidth = true;
         colProductStatus.ResourceLookupString = "Global.EmptyString";
         colProductStatus.RowIndex = 1;
         colProductStatus.Visible = true;
         colProductStatus.Width = 135;
         // 
         // icboProductStatus
         // 
         icboProductStatus.Name = "icboProductStatus";
         // 
         // colProductExpiration
         // 
         colProductExpiration.Caption = "colProductExpiration";
         colProductExpiration.FieldName = "Expiration";
         colProductExpiration.Name = "colProductExpiration";
         colProductExpiration.ResourceLookupString = "Global.EmptyString";
         colProductExpiration.RowIndex = 1;
         colProductExpiration.Visible = true;
         colProductExpiration.Width = 163;
         // 
         // gridLicenses
         // 
         gridLicenses.Dock = DockStyle.Fill;
         gridLicenses.Location = new Point(0, 0);
         gridLicenses.MainView = viewLicenses;
         gridLicenses.Name = "gridLicenses";
         gridLicenses.RepositoryItems.AddRange(new RepositoryItem[] { icboLicenseStatus, icboLicenseCategory });
         gridLicenses.Size = new Size(348, 375);
         gridLicenses.TabIndex = 0;
         gridLicenses.ViewCollection.AddRange(new BaseView[] { viewLicenses });
         // 
         // viewLicenses
         // 
         viewLicenses.Columns.AddRange(new GridColumn[] { colLicenseCategory, colLicenseStatus, colLicenseName, colLicenseExpiration, colLicenseInfoIcon });
         viewLicenses.GridControl = gridLicenses;
         viewLicenses.GroupCount = 1;
         viewLicenses.GroupFormat = "{1}";
         viewLicenses.Name = "viewLicenses";
         viewLicenses.OptionsView.ShowColumnHeaders = false;
         viewLicenses.OptionsView.ShowVerticalLines = DefaultBoolean.False;
         viewLicenses.OptionsView.ShowViewCaption = true;
         viewLicenses.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colLicenseCategory, DevExpress.Data.ColumnSortOrder.Ascending) });
         viewLicenses.ViewCaption = " ";
         // 
         // colLicenseCategory
         // 
         colLicenseCategory.Caption = "colLicenseCategory";
         colLicenseCategory.ColumnEdit = icboLicenseCategory;
         colLicenseCategory.FieldName = "Category";
         colLicenseCategory.Name = "colLicenseCategory";
         colLicenseCategory.ResourceLookupString = "Global.EmptyString";
         colLicenseCategory.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
         colLicenseCategory.Visible = true;
         colLicenseCategory.VisibleIndex = 0;
         // 
         // icboLicenseCategory
         // 
         icboLicenseCategory.Name = "icboLicenseCategory";
         // 
         // colLicenseStatus
         // 
         colLicenseStatus.Caption = "colLicenseStatus";
         colLicenseStatus.ColumnEdit = icboLicenseStatus;
         colLicenseStatus.FieldName = "Status";
         colLicenseStatus.Name = "colLicenseStatus";
         colLicenseStatus.OptionsColumn.FixedWidth = true;
         colLicenseStatus.ResourceLookupString = "Global.EmptyString";
         colLicenseStatus.Visible = true;
         colLicenseStatus.VisibleIndex = 0;
         colLicenseStatus.Width = 41;
         // 
         // icboLicenseStatus
         // 
         icboLicenseStatus.Name = "icboLicenseStatus";
         // 
         // colLicenseName
         // 
         colLicenseName.Caption = "colLicenseName";
         colLicenseName.FieldName = "Name";
         colLicenseName.Name = "colLicenseName";
         colLicenseName.ResourceLookupString = "Global.EmptyString";
         colLicenseName.Visible = true;
         colLicenseName.VisibleIndex = 1;
         // 
         // colLicenseExpiration
         // 
         colLicenseExpiration.AppearanceCell.Options.UseTextOptions = true;
         colLicenseExpiration.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
         colLicenseExpiration.Caption = "colLicenseExpiration";
         colLicenseExpiration.FieldName = "Expiration";
         colLicenseExpiration.Name = "colLicenseExpiration";
         colLicenseExpiration.ResourceLookupString = "Global.EmptyString";
         colLicenseExpiration.Visible = true;
         colLicenseExpiration.VisibleIndex = 2;
         // 
         // colLicenseInfoIcon
         // 
         colLicenseInfoIcon.Caption = "colLicenseInfoIcon";
         colLicenseInfoIcon.Name = "colLicenseInfoIcon";
         colLicenseInfoIcon.OptionsColumn.FixedWidth = true;
         colLicenseInfoIcon.ResourceLookupString = "Global.EmptyString";
         colLicenseInfoIcon.Visible = true;
         colLicenseInfoIcon.VisibleIndex = 3;
         colLicenseInfoIcon.Width = 20;
         // 
         // EmbMainProductView
         // 
         AutoScaleMode = AutoScaleMode.Inherit;
         Controls.Add(splitContainerControl);
         Controls.Add(subscriptionNoticePanel);
         Name = "EmbMainProductView";
         Size = new Size(700, 375);
         ((ISupportInitialize)splitContainerControl).EndInit();
         splitContainerControl.ResumeLayout(false);
         ((ISupportInitialize)gridProducts).EndInit();
         ((ISupportInitialize)viewProducts).EndInit();
         ((ISupportInitialize)icboProductStatus).EndInit();
         ((ISupportInitialize)gridLicenses).EndInit();
         ((ISupportInitialize)viewLicenses).EndInit();
         ((ISupportInitialize)icboLicenseCategory).EndInit();
         ((ISupportInitialize)icboLicenseStatus).EndInit();
         ResumeLayout(false);
      }
   }
}
