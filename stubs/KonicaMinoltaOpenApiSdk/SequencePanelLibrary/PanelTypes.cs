// Stand-in for the printer SDK / device (written from the project's calls, not the maker's SDK).
// Panel description objects that the application hands to the stand-in device in its answers to
// panel events (screens, dialogs, buttons, selections, input controls). They are plain data; the
// stand-in device only serialises them into the JSON answer.
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;

namespace KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF
{
    public enum ButtonSize { Size96x96 }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens
{
    public class PanelScreen
    {
        public PanelScreen() { }

        public PanelScreen(string id, string title, bool flag)
        {
            ID = id;
            Title = title;
            Flag = flag;
        }

        public string ID { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }

        /// <summary>The constructor's third argument, kept as given (its meaning is the device's).</summary>
        public bool Flag { get; set; }
    }

    public class JobTicketScreen : PanelScreen
    {
        public JobTicketScreen(string id, string title, bool flag) : base(id, title, flag) { }

        public ScreenLinkButton LinkButton { get; set; } = new ScreenLinkButton();
        public ButtonSize ButtonSize { get; set; }
    }

    public class CustomSettingScreen : PanelScreen
    {
        public CustomSettingScreen(string id, string title, bool flag) : base(id, title, flag) { }
    }

    public class PanelDialog
    {
        public string ID { get; set; }
        public string Message { get; set; }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls
{
    public class ScreenLinkButton
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string NextScreenID { get; set; }
    }

    public class CustomSettingButton : ScreenLinkButton
    {
        public CustomSettingButton(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public bool Enabled { get; set; }
        public bool LinkCustomSettingScreen { get; set; }
    }

    public class Selection
    {
        public Selection(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public string ID { get; set; }
        public string Name { get; set; }
    }

    public class SelectionCollection : List<Selection>
    {
        public int Limit { get; set; }
    }

    public class PanelDialogButton
    {
        public PanelDialogButton(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public string ID { get; set; }
        public string Name { get; set; }
    }

    public class PanelDialogButtonCollection : List<PanelDialogButton> { }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input
{
    public enum KeyBoardType { DefaultKeyboardOfDevice }

    public enum EditType { AllowedToEdit, NotAllowedToEdit }

    public enum AsteriskDisplayType { None, Mandatory }

    public class StringControl
    {
        public StringControl(string id, string name, string message)
        {
            ID = id;
            Name = name;
            Message = message;
        }

        public string ID { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
        public string Text { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public bool UpdateScreenAfterInput { get; set; }
        public KeyBoardType KeyBoardType { get; set; }
        public EditType EditType { get; set; }
        public AsteriskDisplayType AsteriskDisplayType { get; set; }
    }

    public class SearchStringControl : StringControl
    {
        public SearchStringControl(string id, string name, string message) : base(id, name, message) { }

        public ScreenLinkButton ListButton { get; set; } = new ScreenLinkButton();
    }

    public class InputControlValue
    {
        public InputControlValue(string id, string[] values)
        {
            ID = id;
            Values = values;
        }

        public string ID { get; set; }
        public string[] Values { get; set; }
    }
}
