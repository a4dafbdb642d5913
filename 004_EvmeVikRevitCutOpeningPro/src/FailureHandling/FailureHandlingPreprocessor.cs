/*
 * Filters the failures Revit raises during a transaction that creates or cuts openings. Warnings
 * are deleted. Errors whose definition is one of the listed cut failures are resolved, and the
 * commit goes ahead, after an optional dialog that shows the failure text and highlights a failing
 * element. The ignoreError flag lives on the instance, so once the user picks Ignore, later cut
 * failures handled by the same preprocessor are resolved without a dialog. Any other error is left
 * for Revit's default handling.
 */
namespace EvmeVik.Revit.CutOpeningPro.FailureHandling
{
	using System.Linq;
	using System.Threading;
	using System.Windows.Forms;
	using Autodesk.Revit.DB;
	using Autodesk.Revit.UI;
	using Ac.Mui;
	using EvmeVik.ElementUtils;
	using EvmeVik.Revit.Extentions.Utilities;
	using EvmeVik.Utilities;

	public class FailureHandlingPreprocessor : IFailuresPreprocessor
	{
		/// <summary>
		/// Set when the user answers the dialog with Ignore. It is never reset here, so it
		/// suppresses the dialog for every later call on this instance.
		/// </summary>
		public bool ignoreError = false;
		/// <summary>
		/// Optional. When null, the dialog still appears but no failing element is highlighted.
		/// </summary>
		public UIApplication _uiApp = null;

		public FailureHandlingPreprocessor() { }

		public FailureHandlingPreprocessor(UIApplication uiApp)
		{
			_uiApp = null;
			_uiApp = uiApp;
		}

		public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
		{
			var failureMessages = failuresAccessor.GetFailureMessages();

			foreach (var item in failureMessages)
			{
				// A message that has already had three or more resolution attempts stops
				// processing. The user is told the resolution failed, and the commit proceeds
				// without looking at the remaining messages.
				if (failuresAccessor.GetAttemptedResolutionTypes(item).Count >= 3)
				{
					TaskDialog.Show(AppDomainUtils.ConfigAppDomain.GetComponentName(),
						Localization.GetString("messageFailureResolveFail"));

					return FailureProcessingResult.ProceedWithCommit;
				}

				if (item.GetSeverity() == FailureSeverity.Warning)
				{
					failuresAccessor.DeleteWarning(item);
				}
				else
				{
					var failureId = item.GetFailureDefinitionId();

					if (failureId == BuiltInFailures.CutFailures.CannotCutGeometry ||
						failureId == BuiltInFailures.CutFailures.CantCutHostWithInstance ||
						failureId == BuiltInFailures.CutFailures.CannotCutInstanceOut ||
						failureId == BuiltInFailures.CutFailures.CannotCutInstanceOutError ||
						failureId == BuiltInFailures.CutFailures.CannotCutInstanceOutGen ||
						failureId == BuiltInFailures.CutFailures.CannotCutInstanceOutGenError ||
						failureId == BuiltInFailures.CutFailures.CannotCutInstanceOutGenWarn ||
						failureId == BuiltInFailures.CutFailures.CannotCutInstanceOutWarn ||
						failureId == BuiltInFailures.CutFailures.CutoutNotCuttingAnything ||
						failureId == BuiltInFailures.CutFailures.HostCutoutForInsertionFailure) {
							if (!ignoreError) {
								ErrorHandlingMessage errMsg = new ErrorHandlingMessage();

								// The progress window is hidden so it does not cover the modal
								// dialog. It is restored afterwards only if it was visible before.
								bool isProgressShown = ProgressUtilities.IsShown();

								ProgressUtilities.Hide(false);

								if (failureId == BuiltInFailures.CutFailures.CannotCutInstanceOutGenError) {
									errMsg.labelErrorMessage.Text = Localization.GetString("messageCantCutInstance") +
									                                Localization.GetString("messageSkipMessage");
								} else {
									errMsg.labelErrorMessage.Text = item.GetDescriptionText() +
									                                Localization.GetString("messageSkipMessage");
								}

								if (_uiApp != null) {
									var failingElementIds = item.GetFailingElementIds().ToList();

									if (failingElementIds != null) {

										// Highlighting runs only when more than one element is
										// reported. The loop shows the first id that resolves to
										// an element in the active document, then stops.
										if (failingElementIds.Count > 1) {
											for (int i = 0; i < failingElementIds.Count; i++) {
												var fel = CollectorUtils.GetElement(_uiApp.ActiveUIDocument.Document,
												failingElementIds[i]);

												if (fel != null) {
													_uiApp.ActiveUIDocument.ShowElements(fel);
													break;
												}
											}
										}

									}
								}

								Thread.Sleep(100);

								if (errMsg.ShowDialog() == DialogResult.Ignore) {
									ignoreError = true;
								}

								if (isProgressShown) {
									ProgressUtilities.Show();
								}
							}
						// Returning right after the first matched error leaves any later messages
						// in this pass unprocessed.
						failuresAccessor.ResolveFailure(item);
						return FailureProcessingResult.ProceedWithCommit;
					}
				}
			}
			// Reached when no message was a listed cut error. By then warnings have been deleted,
			// and other errors stay for Revit to handle.
			return FailureProcessingResult.Continue;
		}
	}
}
