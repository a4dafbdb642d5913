/*
 * Shows and writes the exclusion log of the cut-opening commands through the shared Logger. The
 * public ShowLogger asks a Yes/No question and either opens the log window through the private
 * overload or disposes the log unseen. ShowLoggerFromReadHTML handles an HTML read that produced
 * no pairs, showing a plain message when the log is empty and offering the log otherwise. The two
 * write methods add one line per excluded element, formatted from the reason's message template,
 * and swallow any failure.
 */
using System.Windows.Forms;
using EvmeVik.Utilities;
using EvmeVik.Revit.Extentions.Common;
using EvmeVik.Revit.Extentions.Common.EventHandlers;
using EvmeVik.Revit.CutOpeningPro.Enums;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.Services.Logging
{
    /// <summary>
    /// Cutting elements logging methods.
    /// </summary>
    public static class CutOpeningLogUtility
    {
        #region PUBLIC METHODS

        /// <summary>
        /// Shows the logger.
        /// </summary>
        public static void ShowLogger(Form parentForm, string notificationMessage, string loggerFormTitle = "")
        {
            // The caption is the parent form's text, or the given title when there is no parent.
            if (MessageBox.Show(notificationMessage,
                parentForm != null ? parentForm.Text : loggerFormTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                // With two arguments this resolves to the private overload, which needs no
                // optional parameter filled in; answering No disposes the logger without showing
                // it.
                ShowLogger(parentForm, loggerFormTitle);
            }
            else
            {
                Logger.Dispose();
            }
        }

        #endregion //PUBLIC METHODS

        #region PRIVATE METHODS

        /// <summary>
        /// Shows the logger.
        /// </summary>
        private static void ShowLogger(Form parentForm, string loggerFormTitle = "")
        {
            // The parent is hidden while the log window is open and shown again after
            // ShowLoggerWithElementSelection returns and the logger is disposed.
            if (parentForm != null) 
            {
                parentForm.Hide();
            }

            // The selection handler lets rows in the log grid be tied to model elements.
            Logger.ShowLoggerWithElementSelection(parentForm != null ? parentForm.Text : loggerFormTitle, DataGridViewSelectionChangedEvents.LoggerDataGrid_SelectionChanged);
            Logger.Dispose();

            if (parentForm != null) 
            {
                parentForm.Show();
            }
        }

        /// <summary>
        /// Shows the logger from ReadHTML.
        /// </summary>
        public static bool ShowLoggerFromReadHTML(Form parentForm, int pairsCount, bool notSupportedHostElements, string loggerFormTitle = "")
        {
            try
            {
                // False is returned only for zero pairs, after a message or the log offer; any
                // exception, or one or more pairs, gives true.
                if (pairsCount == 0)
                {
                    if (notSupportedHostElements)
                    {
                        // An empty log gets a plain message, host-specific when
                        // notSupportedHostElements is set; a log with entries is offered for
                        // viewing.
                        if (Logger.HasEntries() == false)
                        {
                            MessageBox.Show(Ac.Mui.Localization.GetString("messageInterferenceCheckDataHasInvalidHostsPro"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            ShowLogger(parentForm, Ac.Mui.Localization.GetString("messageAllElementsExcludedReport"), loggerFormTitle);
                        }
                    }
                    else
                    {
                        if (Logger.HasEntries() == false)
                        {
                            MessageBox.Show(Ac.Mui.Localization.GetString("messageNoApropriateElements"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            ShowLogger(parentForm, Ac.Mui.Localization.GetString("messageAllElementsExcludedReport"), loggerFormTitle);
                        }
                    }

                    return false;
                }
            }
            catch
            {
                //ignored
            }

            return true;
        }

        /// <summary>
        /// Writes the line if needed.
        /// </summary>
        public static void WriteLineIfNeeded(ExcludeReason excludeReason, Element oElement)
        {
            try
            {
                // NotExcluded writes nothing.
                if (excludeReason != ExcludeReason.NotExcluded)
                {
                    try
                    {
                        // The template gets the element id as {0} and the category name as {1}; a
                        // format error or a null category is swallowed so logging never interrupts
                        // the caller.
                        Logger.WriteLine(string.Format(GlobalParametersOpenings.GetExcludeReasonMessage(excludeReason), oElement.Id, oElement.Category.Name), oElement);
                    }
                    catch
                    {
                        //ignored
                    }
                }
            }
            catch
            {
                //ignored
            }
        }

        /// <summary>
        /// Writes the line if needed for not supported element by configuration.
        /// </summary>
        public static void WriteLineIfNeededForNotSupportedElementByConfiguration(ExcludeReason excludeReason, Element oElement)
        {
            try
            {
                if (excludeReason != ExcludeReason.NotExcluded)
                {
                    try
                    {
                        // This template gets the element name as {0}, its integer id as {1} and
                        // its category name as {2}.
                        Logger.WriteLine(string.Format(GlobalParametersOpenings.GetExcludeReasonMessage(excludeReason), oElement.Name, oElement.Id.IntegerValue, oElement.Category.Name), oElement);
                    }
                    catch
                    {
                        //ignored
                    }
                }
            }
            catch
            {
                //ignored
            }
        }
        #endregion //PRIVATE METHODS
    }
}
