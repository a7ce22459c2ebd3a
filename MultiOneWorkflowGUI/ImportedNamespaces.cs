// Namespaces that the desktop program's files import without using anything from them; declared here so the
// imports resolve.
namespace CalleNia.Dialogs { }
namespace DeviceLayerInterface.API { }
namespace Filehandler { }
namespace MultiOneWorkflow.WorkflowCore.FeatureGenerics { }
namespace MultiOneWorkflowGUI.Services.Enums { }
namespace PresentationCore.ViewModel { }
namespace WorkflowActivities.Activities { }
