/*
 * Hosts a UcBidDataCO grid and tree control that shows element pairs read from an interference
 * report. It lets the user load a new report through a separate browse window and export the
 * listed pairs to an XML file. Window location, size and splitter position are kept in static
 * fields, so a later instance of the form reopens where the last one closed. InitializeComponent
 * creates bidData, so it must run before any handler is attached.
 * InitializeHtmlFileBrowseAndColorLegendControls must be called before a new file is selected,
 * because it creates the file selector that SelectNewHTMLFile writes into.
 */
using EvmeVik.Common.Excecutors;
using EvmeVik.Common.Excecutors.Implementations;
using EvmeVik.Common.UI;
using EvmeVik.ElementExtentions;
using EvmeVik.Global;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;
using EvmeVik.Revit.Extentions.Common.Controls.Modify2.SideBar;
using EvmeVik.Revit.Extentions.Common.Forms;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HtmlInterferenceReader;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.UC;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.WPF;
using EvmeVik.Revit.CutOpeningPro.Services.TableBuilderHelper;
using EvmeVik.Utilities;
using EvmeVik.Utilities.AppDomainUtils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EvmeVik.Revit.CutOpeningPro.Services;
using EvmeVik.Revit.CutOpeningPro.Services.HtmlParser;
using AppDomainBasedStatic = EvmeVik.Common.Excecutors.AppDomainBasedStatic;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.OpeningInterferenceReader
{
   /// <summary>
   /// Implements IF1Help, whose OpenHelp handler forwards to ConfigAppDomain.ShowHelp.
   /// </summary>
   public class FormHtmlReader : System.Windows.Forms.Form, IF1Help
   {
      private UCSelectedFile _ucFileSelection;
      private CoBimCoreManager _coCore;
      /// <summary>
      /// These fields are static, so they are shared by every instance of the form and outlive each
      /// one. A _locationX of 0 means no position has been saved yet.
      /// </summary>
      private static int _locationX;
      private static int _locationY;
      /// <summary>
      /// Written by SavePosition when the form closes and read back by SetPosition when it loads.
      /// </summary>
      public static int height;
      public static int width;
      private static int _splitterDistance;
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Created and laid out in InitializeComponent. It holds the table, tree, pair data and
      /// document access that every other method uses.
      /// </summary>
      public UcBidDataCO bidData;

      public FormDialogType FormDialogType = FormDialogType.NormalDialog;

      public FormHtmlReader(CoBimCoreManager coCore)
      {
         _coCore = coCore;
         // bidData is null until InitializeComponent has run, so the CancelClick subscription
         // below must come after this call.
         InitializeComponent();

         if (!DesignMode)
         {
            // подписываюсь на событие нажатия кнопки Отмена на форме
            bidData.CancelClick += bidData_CancelClick;
         }
      }

      /// <summary>
      /// Exports one ElementPair per distinct pair GUID in the grid. For each GUID it finds the row
      /// whose element type is CuttingElement or CombinedCuttingElement and rebuilds the pair from
      /// that row. For example, with three GUIDs where one has no such row, two pairs are written.
      /// </summary>
      public virtual void buttonSaveXML_Click(object sender, EventArgs e)
      {
         // сохранить таблицу в файл XML
         if (bidData.dataGridView.Rows.Count > 0)
         {
            var sfd = new SaveFileDialog();
            sfd.DefaultExt = "xml";
            sfd.Filter = "XML files (*.xml)|*.xml";

            // If the user cancels the dialog, nothing is processed or written.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
               ProgressUtilities.Show(Text, true);
               ProgressUtilities.SetStatus(Ac.Mui.Localization.GetString("messageProcesingFormTitle"));

               var distinctPairGuids = TableBuilderExtensions
                  .GetDistinctPairGuids(bidData.dataGridView);

               var elementPairs = new List<CutOpeningPro.Models.Pair.ElementPair>();

               if (!distinctPairGuids.IsNullOrEmpty())
               {
                  // The counter is sized to the GUID count and advanced once per GUID, even when
                  // no pair is produced, so it always reaches its total.
                  ProgressUtilities.InitCounter(distinctPairGuids.Count);

                  foreach (var ss in distinctPairGuids)
                  {
                     var joinRowColl = bidData.dataGridView
                        .FindRowsByColumnsAndValue(GlobalParametersOpenings.ColumnName_PairGuid, ss);

                     if (!joinRowColl.IsNullOrEmpty())
                     {
                        // получаем строку с типом элемента, который учитывается в
                        // работе плагина CollectionObject
                        DataGridViewRow mEPInterferenceRow = joinRowColl
                           .GetInterferenceElementRow(new List<Type>()
                           {
                              typeof(CutOpeningPro.Models.CuttingElements.CuttingElement),
                              typeof(CutOpeningPro.Models.CuttingElements.CombinedCuttingElement)
                           });

                        if (mEPInterferenceRow != null)
                        {
                           var elementInfoCS = BidDataUtils
                              .GetElementInfoFromDataGridRow(mEPInterferenceRow);

                           // Rows without element info or AdditionalData are skipped without any
                           // message.
                           if (elementInfoCS != null && elementInfoCS.AdditionalData != null)
                           {
                              var newPairItem = bidData.RefillElementPairValuesByDataGridRow(mEPInterferenceRow, elementInfoCS);

                              if (newPairItem != null)
                              {
                                 elementPairs.Add(newPairItem);
                              }
                           }
                        }
                     }

                     ProgressUtilities.IncrementProgressCounter();
                  }
               }

               // закрываем текущий ProgressBar
               ProgressUtilities.Hide();

               // When no pair was built, no file is written and no message is shown.
               if (!elementPairs.IsNullOrEmpty())
               {
                  try
                  {
                     ApplicationData.SerializeXml(new CutOpeningPro.Models.Collections.ElementPairCollection(elementPairs), sfd.FileName);

                     MaximizeBox = true;
                     Thread.Sleep(100);

                     MessageBox.Show(string.Format(Ac.Mui.Localization.GetString("messageSaveSuccessful"), sfd.FileName.ToString()),
                        ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK,
                           MessageBoxIcon.Information);
                  }
                  catch (Exception ex)
                  {
                     // A serialization error is reported in a message box and is not rethrown.
                     Ac.ProgressBar.Progress.Hide();
                     Thread.Sleep(100);

                     MessageBox.Show(ex.Message, ConfigAppDomain.GetComponentName(),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                  }
               }

               // Gives focus back to the form after the file dialog and any message box.
               Focus();
            }
         }
      }

      public void bidData_CancelClick(object sender, EventArgs e)
      {
         // The Cancel result is set before closing, so a caller using ShowDialog sees Cancel.
         DialogResult = DialogResult.Cancel;
         Close();
      }

      // распаковка настроек позиции окна = размер + расположение
      private void FormHtmlReader_Load(object sender, EventArgs e)
      {
         SetPosition();
      }

      // запаковка настроек позиции окна = размер + расположение
      private void FormHtmlReader_FormClosing(object sender, FormClosingEventArgs e)
      {
         SavePosition();
      }

      /// <summary>
      /// Builds a two-column panel with the file selector in an auto-sized first column and the
      /// colour legend filling the second. The panel is placed in cell 0,0 of bidData's
      /// "tableLayoutPanelMainControl". If that panel is not found, nothing is added and
      /// _ucFileSelection stays null. Any exception raised here is swallowed.
      /// </summary>
      public void InitializeHtmlFileBrowseAndColorLegendControls(string initialPath)
      {
         try
         {
            if (GuiControlUtils.GetControlByName(bidData, "tableLayoutPanelMainControl") is TableLayoutPanel tableLayoutPanel)
            {
               _ucFileSelection = new UCSelectedFile();

               _ucFileSelection.SetInitialPath(initialPath);
               // Selecting a new file in the selector goes through buttonSelectNewFile_Click.
               _ucFileSelection.SelectNewFileExternalEvent += buttonSelectNewFile_Click;

               var colorsLegendBase = new ColorsLegendBase();
               colorsLegendBase.Dock = DockStyle.Fill;
               colorsLegendBase.InitializeDefaultColors();
               colorsLegendBase.InitializeAdditionalColors(GlobalParametersOpenings.LegendColorValues());

               var tableLayoutBrowseAndLegend = new TableLayoutPanel();
               tableLayoutBrowseAndLegend.Name = "tableLayoutBrowseAndLegend";
               tableLayoutBrowseAndLegend.ColumnCount = 2;
               tableLayoutBrowseAndLegend.ColumnStyles
                  .Add(new ColumnStyle());
               tableLayoutBrowseAndLegend.ColumnStyles
                  .Add(new ColumnStyle(SizeType.Percent, 100F)); // 100% - второй колонки
               tableLayoutBrowseAndLegend.RowCount = 1;
               tableLayoutBrowseAndLegend.RowStyles
                  .Add(new RowStyle(SizeType.Percent, 100F));
               tableLayoutBrowseAndLegend.Dock = DockStyle.Fill;

               tableLayoutBrowseAndLegend.Controls.Add(_ucFileSelection, 0, 0);
               tableLayoutBrowseAndLegend.Controls.Add(colorsLegendBase, 1, 0);

               tableLayoutPanel.Controls.Add(tableLayoutBrowseAndLegend, 0, 0);

               // Only when no position has been saved yet, the form is widened so that the first
               // legend items fit. For example, items 80, 90 and 70 wide give
               // (80+6)+(90+6)+(70+6)=258. If the panel is 200 wide, the form grows by 58.
               if (_locationX == 0 && colorsLegendBase.flowLayoutPanelColorValues.Controls.Count > 0)
               {
                  var pnlWidth = colorsLegendBase
                     .flowLayoutPanelColorValues.Width;

                  var pnlCalcWidth = 0;

                  for (var i = 0;
                       i < colorsLegendBase.flowLayoutPanelColorValues.Controls.Count;
                       i++)
                  {
                     pnlCalcWidth += colorsLegendBase
                        .flowLayoutPanelColorValues.Controls[i].Width + 3 * 2;

                     // The loop stops after index 2, so at most three legend items are counted.
                     if (i == 2)
                     {
                        break;
                     }
                  }

                  if (pnlCalcWidth > pnlWidth)
                  {
                     Width = Width - pnlWidth + pnlCalcWidth;
                  }
               }
            }
         }
         catch (Exception)
         {
         }
      }

      public void buttonSelectNewFile_Click(object sender, EventArgs e)
      {
         // SelectNewHTMLFile is not called directly; it is handed to the task executor together
         // with the modeless domain name.
         AppDomainBasedStatic.TaskExecutor
            .ExecuteTaskModalOrModlessWithExternalEvent(() => SelectNewHTMLFile(), 
               ReaderShowManger.ModelessDomainName);
      }

      private void SelectNewHTMLFile()
      {
         // A new core manager and new parsers are built from bidData's UiApp for the browse
         // window. The element collection further down still uses _coCore, which was passed to the
         // constructor.
         var coCore = new CoBimCoreManager(bidData.DocumentHolder.UiApp);

         var htmlParser = new MepHtmlParser(coCore);

         var mepCollectingPairsParserNew = new NewPairsParser(coCore);
         
         var browseInterferenceFileWin = new BrowseInterferenceFileWithDetailedReportExec(coCore, htmlParser, mepCollectingPairsParserNew);

         WindowHelpCommand.SetWindowHelpCommand(browseInterferenceFileWin, Commands.EHelpWeb.GetHelpURL());

         browseInterferenceFileWin.SetDialogResult = true;
         browseInterferenceFileWin.InitData(bidData.DocumentHolder.UiApp, new ActionExecutor(bidData.DocumentHolder.UiApp));

         // если выбор нового файла и чтение данных из него с последующим заполнением таблицы
         // прошли успешно
         if (browseInterferenceFileWin.ShowDialog() == true)
         {
            // _ucFileSelection must already exist here, which
            // InitializeHtmlFileBrowseAndColorLegendControls provides.
            _ucFileSelection.textBoxFilePath.Text = browseInterferenceFileWin.HtmlFilePath;
            // Replacing AllElements discards the rows from the previous file. It also guarantees
            // that the AddRange below has a list even when InsertedPairs is empty.
            bidData.BidDataHolder.AllElements = new List<ElementInfoCS>();
            bidData.COData = browseInterferenceFileWin.ModelData;

            if (!bidData.COData.InsertedPairs.IsNullOrEmpty())
            {
               // Elements are collected for the inserted pairs before those pairs are converted to
               // rows.
               _coCore.BimParser.CollectElementsForElementPairs(bidData.COData.InsertedPairs, false);
               bidData.BidDataHolder.AllElements = CutOpeningPro.Models.Pair.ElementPairUtils
                  .ConvertElementPairsToElementInfoCSList(bidData.COData.InsertedPairs, bidData.DocumentHolder.CurrentProjectDocument);
            }
            
            if (!bidData.COData.ReadPairs.IsNullOrEmpty())
            {
               bidData.BidDataHolder.AllElements.AddRange(CutOpeningPro.Models.Pair.ElementPairUtils
                  .ConvertElementPairsToElementInfoCSList(bidData.COData.ReadPairs, bidData.DocumentHolder.CurrentProjectDocument));

               // Picks the extra columns to show. If every read pair is ByOffset, the offset set
               // is used; if every pair is DefinedSize, the defined-size set is used; a mix gets
               // the general set. With no read pairs, the previous column setting is kept.
               if (bidData.COData.ReadPairs.All(x =>
                      x.OpeningDimensionsType == Enums.OpeningSizeType.ByOffset))
               {
                  bidData.BidDataHolder.AdditionalVisibleColumns =
                     GlobalParametersOpenings.AdditionalHtmlOpeningColumnsByOffset();
               }
               else if (bidData.COData.ReadPairs.All(x =>
                      x.OpeningDimensionsType == Enums.OpeningSizeType.DefinedSize))
               {
                  bidData.BidDataHolder.AdditionalVisibleColumns =
                     GlobalParametersOpenings.AdditionalHtmlOpeningColumnsDefinedSize();
               }
               else
               {
                  bidData.BidDataHolder.AdditionalVisibleColumns =
                     GlobalParametersOpenings.AdditionalHtmlOpeningColumns();
               }
            }

            // строим DataGridView
            bidData.BidDataHolder.BuildTable(false);

            // перестраиваем древо в случае, если этого требуют настройки плагина
            bidData.UpdateTree();

            browseInterferenceFileWin = null;
         }
      }

      // сохраняем параметры позиции формы на экране
      private void SavePosition()
      {

         // запоминаем местоположение
         _locationX = Location.X;
         // Runs on FormClosing. Location and size are stored first, so they are saved even if
         // reading the splitter fails.
         _locationY = Location.Y;

         // запоминаем размеры
         height = Height;
         width = Width;

         try
         {
            // Any failure while reading the splitter is ignored, and the previously stored
            // distance is kept.
            _splitterDistance =
               bidData.splitContainerTreeAndDataGridView.SplitterDistance;
         }

         catch
         {
            // ignored
         }
      }

      // загружаем параметры позиции формы на экран
      private void SetPosition()
      {
         // только если окно открывался хотябы один раз, иначе настройки не заполнены
         if (_locationX != 0)
         {
            // возвращаем местоположение
            Location = new Point(_locationX, _locationY);
            // Restores the size saved by SavePosition. MinimumSize, set in InitializeComponent,
            // still applies.
            Size = new Size(width, height);

            try
            {
               // The splitter is restored last, after the form has its size, and any failure is
               // ignored.
               bidData.splitContainerTreeAndDataGridView.SplitterDistance =
                  _splitterDistance;
            }

            catch
            {
               // ignored
            }
         }
         else
         {
            // задаем значения первый раз, чтобы форма не открывалась в левом верхнем углу
            Location = new Point(100, 100);
         }
      }

      public void OpenHelp(object sender, HelpEventArgs hlpevent)
      {
         // Opens help through ConfigAppDomain and does not use the event arguments.
         ConfigAppDomain.ShowHelp();
      }

      protected virtual void FormHtmlReader_Shown(object sender, EventArgs e)
      {
         try
         {
            // Selecting elements in the project is attempted only when the view control exists,
            // and errors from it are ignored.
            if (bidData._elementViewControl != null)
            {
               bidData._elementViewControl.SelectElementsInProject(false);
            }
         }
         catch
         {
            // ignored
         }

         // Cell colouring runs on every Shown, even if the selection above failed.
         bidData.ColorCells();
      }

      protected override void Dispose(bool disposing)
      {
         // Only components created by the designer container are disposed here; bidData is
         // released through base.Dispose as a child control.
         if (disposing && components != null)
         {
            components.Dispose();
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// Designer layout: bidData fills the form, the start position is manual at 100,100, and the
      /// Load, Shown and FormClosing handlers are wired here.
      /// </summary>
      private void InitializeComponent()
      {
         var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormHtmlReader));
         bidData = new UcBidDataCO();
         SuspendLayout();
         // 
         // bidData
         // 
         bidData.AllowMultiCategory = true;
         bidData.COData = null;
         bidData.CONFIG = null;
         bidData.Dock = DockStyle.Fill;
         bidData.DocumentHolder = null;
         bidData.GroupFields = null;
         bidData.ITreeViewController = null;
         bidData.Location = new Point(6, 6);
         bidData.Margin = new Padding(15);
         bidData.Name = "bidData";
         bidData.Size = new Size(919, 340);
         bidData.TabIndex = 0;
         bidData.TreeRows = null;
         bidData.TreeViewRootName = null;
         // 
         // FormHtmlReader
         // 
         AutoScaleDimensions = new SizeF(6F, 13F);
         AutoScaleMode = AutoScaleMode.Font;
         ClientSize = new Size(931, 352);
         Controls.Add(bidData);
         Icon = (Icon)resources.GetObject("$this.Icon");
         Location = new Point(100, 100);
         MinimumSize = new Size(603, 184);
         Name = "FormHtmlReader";
         Padding = new Padding(6);
         StartPosition = FormStartPosition.Manual;
         Text = "Read Interference Check Data";
         FormClosing += FormHtmlReader_FormClosing;
         Load += FormHtmlReader_Load;
         Shown += FormHtmlReader_Shown;
         ResumeLayout(false);
      }
   }
}
