/*
 * Error page that lists the features that could not be mapped, marks any the read device lacks,
 * and offers retry. Content walks Storage.UnmappedFeatures and builds one message in a
 * StringBuilder. It then sets the status text's font size on the built TemplateView. Cancel batch,
 * file location and finish batch are all hidden.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using FeaturesHandler;
using Languages.Resources;
using MultiOneWorkflowGUI.Services.Views;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using Utility;
using WorkflowActivities.Storage;

/// <summary>
/// Feature mismatch error view.
/// </summary>
class FeatureMismatchStep : PageViewBuilderBase
{
    public FeatureMismatchStep(WorkflowStorage storage)
        : base(storage)
    {
    }

    /// <summary>
    /// Assembles the UserControl for the WPF MainWindow.
    /// </summary>
    internal override System.Windows.Controls.UserControl Content
    {
        get
        {
            StringBuilder messageToDisplay = new StringBuilder();
            // Set once any unmapped feature is missing from the read device; it triggers the
            // closing sentence and the font size switch below.
            bool anyFeatureNotInstalled = false;

            #region Set error message
            // AppendFormat parses this text as a format string with no arguments, so the resource
            // text must not contain braces.
            messageToDisplay.AppendFormat(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.FeatureMismatchErrorView_FeatureDifferenceMessage));

            int featureCount = 0;
            foreach (IFeatureInfo unmappedFeature in Storage.UnmappedFeatures)
            {
                // A separator from resource string 31605 goes before every feature but the first.
                // For example, features A, B and C give A, separator, B, separator, C.
                if (featureCount > 0)
                    messageToDisplay.Append(ResourceStrings.GetString(31605));

                // The feature is named by its id and id extension.
                messageToDisplay.Append(unmappedFeature.FeatureId + unmappedFeature.FeatureIdExtension);

                // Matches on id plus extension. SingleOrDefault throws if the read device
                // has two features with the same key.
                if (Storage.ReadDevice.Features.SingleOrDefault(feature => string.Format("{0}{1}", feature.FeatureId, feature.FeatureIdExtension) == string.Format("{0}{1}", unmappedFeature.FeatureId, unmappedFeature.FeatureIdExtension)) == null)
                {
                    // No feature on the read device matched this id plus extension, so "not
                    // installed" text is appended right after the feature's name.
                    messageToDisplay.Append(WorkflowStrings.FeatureMismatchErrorView_NotInstalled);
                    anyFeatureNotInstalled = true;
                }

                featureCount++;
            }

            // The default font size comes from resource table entry 5; entry 49 replaces it only
            // when a feature is missing.
            int fontSize = ResourceTables.GetInt(5);
            if (anyFeatureNotInstalled)
            {
                messageToDisplay.AppendFormat(Environment.NewLine);
                messageToDisplay.AppendFormat(WorkflowStrings.FeatureMismatchErrorView_FeatureDifferenceMessageEnd);
                fontSize = ResourceTables.GetInt(49);
            }
            #endregion

            GenericViewModel viewModel = new GenericViewModel(Storage,
                    ViewFeedbackType.Error, messageToDisplay.ToString(), Visibility.Visible);

            TemplateView view = BuildViewWithRetry(viewModel, viewModel.RetryCommand);
            // The font size is set on the view after BuildViewWithRetry returns, so it replaces
            // whatever size TbStatus had from the builder.
            view.TbStatus.FontSize = fontSize;
            return view;
        }
    }

    /// <summary>
    /// Specifies if cancel batch is visible.
    /// </summary>
    internal override bool CancelBatchVisible
    {
        get
        {
            return false;
        }
    }

    internal override bool FileLocationVisible
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Specifies if finish batch is visible.
    /// </summary>
    internal override bool FinishBatchVisible
    {
        get
        {
            return false;
        }
    }
}
