/*
 * Holds a label and its default value as a mutable pair of strings for an input field.
 */
namespace MultiOneWorkflowGUI.Services.Views
{
	public class InputField
	{
		public InputField(string label, string defaultValue)
		{
			Label = label;
			DefaultValue = defaultValue;
		}

		public string Label { get; set; }
		public string DefaultValue { get; set; }
	}
}
