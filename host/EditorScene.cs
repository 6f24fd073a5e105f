/*
 * Builds the editor's scene in code, as the Unity scene holds it: every object, name, tag,
 * component and inspector field that the scripts look up. The GUI object comes first, because the
 * other scripts' Start calls Methods. The host and the tests both build it here.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

/// <summary>
/// Creates objects and wires inspector references only. No Awake, OnEnable or Start runs until
/// Scene.Load, so the order of the AddComponent calls here sets the order of those hooks.
/// </summary>
public static class EditorScene
{
    public static void Build()
    {
        // Empties the scene list first. Otherwise objects from an earlier build would stay in
        // Scene.Objects ahead of the new ones, and GameObject.Find, which returns the first match,
        // would hand back the old ones.
        Scene.Clear();

        // Scene calls each hook in the order the components were added, so these GUI components
        // get Awake, OnEnable and Start before any later object's.
        var gui = Tagged("GUI", "GUI");
        gui.AddComponent<Methods>();
        gui.AddComponent<LexemeAnalyzer>();
        gui.AddComponent<SyntaxAnalyzer>();
        var constants = gui.AddComponent<Constants>();
        constants.NormalCursorTextureReference = Placeholder("Normal Cursor");
        constants.ClickCursorTextureReference = Placeholder("Click Cursor");
        constants.ClickedCursorTextureReference = Placeholder("Clicked Cursor");
        constants.CaretCursorTextureReference = Placeholder("Caret Cursor");

        var scrollbar = new GameObject("Scrollbar").AddComponent<Scrollbar>();
        // The input field stub changes this size only when the code text changes, so 1 holds until
        // the first edit.
        scrollbar.size = 1f;
        Child(scrollbar.gameObject, "Scrollbar Handle").AddComponent<ScrollbarCursorHandler>();
        new GameObject("Background").AddComponent<ResetCursorOnEnter>();

        // With verticalScrollbar set, each change to the code text resizes this scrollbar: 20
        // lines, for example, give 15/20 = 0.75.
        var code = Field("Code InputField", "Code InputField");
        code.verticalScrollbar = scrollbar;
        var highlightScrollSyncFixer = code.gameObject.AddComponent<HighlightScrollSyncFixer>();
        highlightScrollSyncFixer.InputFieldSource = code;
        highlightScrollSyncFixer.Scrollbar = scrollbar;
        code.gameObject.AddComponent<CaretCursorHandler>();
        var resetOnceZero = code.gameObject.AddComponent<ResetInputFieldOnceZero>();

        var numbers = Field("Newline InputField", "Newline InputField");
        // No listener exists yet, since no Start has run, so this only sets the starting text and
        // its onValueChanged reaches nobody.
        numbers.text = "1";
        var lineNumberTextManager = numbers.gameObject.AddComponent<LineNumberTextManager>();
        lineNumberTextManager.lineNumberInputField = numbers;
        lineNumberTextManager.codeInputField = code;
        var scrollSyncer = numbers.gameObject.AddComponent<TextAreaScrollSyncer>();
        scrollSyncer.InputFieldToSync = numbers;
        scrollSyncer.InputFieldSource = code;
        resetOnceZero.lineNumberInputField = numbers;
        resetOnceZero.codeAreaInputField = code;
        resetOnceZero.scrollbar = scrollbar;

        var clone = Field("Code Clone InputField", "Untagged");
        var cloner = clone.gameObject.AddComponent<UnconditionalTextCloner>();
        cloner.InputFieldToSync = clone;
        cloner.InputFieldSource = code;

        var errorLine = Field("Error Line InputField", "Error Line InputField");
        var errorLineManager = errorLine.gameObject.AddComponent<GoToLineErrorLineManager>();
        // The sprites carry names and no pixels; Program.Show prints the name of the sprite each
        // go-to dialog Image holds.
        errorLineManager.RedMainGoToDialog = new Sprite { name = "Red Main GoToDialog" };
        errorLineManager.RedFinisherGoToDialog = new Sprite { name = "Red Finisher GoToDialog" };
        errorLineManager.WhiteMainGoToDialog = new Sprite { name = "White Main GoToDialog" };
        errorLineManager.WhiteFinisherGoToDialog = new Sprite { name = "White Finisher GoToDialog" };
        errorLineManager.NoneDialog = new Sprite { name = "None GoToDialog" };
        Tagged("GoToDialog - Main", "GoToDialog - Main").AddComponent<Image>();
        Tagged("GoToDialog - Finisher", "GoToDialog - Finisher").AddComponent<Image>();

        var goToLine = Field("Go To Line InputField", "Go To Line InputField");
        var enterKeyHandler = goToLine.gameObject.AddComponent<GoToLineEnterKeyEventHandler>();
        enterKeyHandler.GoToLineErrorLineManager = errorLineManager;
        enterKeyHandler.GoToLineInputField = goToLine;

        var notification = Field("Notification InputField", "Notification InputField");
        var notificationManager = notification.gameObject.AddComponent<NotificationManager>();
        notificationManager.notificationInputField = notification;
        notificationManager.codeInputField = code;
        notification.gameObject.AddComponent<NotificationSizeUpdater>();

        // Each call pairs a source field with a character layer and a linear layer; both linear
        // layers keep the default tag "Untagged".
        Highlight("Number Field Highlight", numbers, Field("Newline Highlighted InputField", "Newline Highlighted InputField"), Field("Number Linear Highlight InputField", "Untagged"));
        Highlight("Code Field Highlight", code, Field("Code Highlighted InputField", "Code Highlighted InputField"), Field("Code Linear Highlight InputField", "Untagged"));

        // Only the three transport buttons get a darkener child; Program.Show finds each one as
        // "<name> Button" and then its "Button Darkener" child.
        Darkener(Button<PlayButtonHandler>("Play Button"));
        Darkener(Button<PauseButtonHandler>("Pause Button"));
        Darkener(Button<StopButtonHandler>("Stop Button"));
        Button<PreviousButtonHandler>("Previous Button");
        Button<NextButtonHandler>("Next Button");
        // This tag differs from the name, as does the notification area's below; every other
        // button's tag equals its name.
        Button<GoToLineButtonHandler>("Go To Line Button", "Go To Line");
        var loadCustomFile = Button<LoadCustomFileButtonHandler>("Load Custom File Button");
        loadCustomFile.CancelledDialog = Dialog("Cancelled Import Dialog Image");
        loadCustomFile.SuccessfulDialog = Dialog("Successful Import Dialog Image");
        loadCustomFile.ErrorDialog = Dialog("Error Import Dialog Image");
        Button<LoadPresetFileButtonHandler>("Load Preset File Button");
        Button<SaveToFileButtonHandler>("Save to File Button");
        Button<CreditsButtonHandler>("Credits Button");
        var notificationArea = Button<NotificationClickHandler>("Notification Area Button", "Notification Button Area").gameObject;
        // Program.Target sends no pointer to an object whose Image has raycastTarget off; this one
        // starts on, the Image default, and Show prints which it is.
        notificationArea.AddComponent<Image>();
        var notificationAreaTransform = (RectTransform)notificationArea.transform;
        // Entry 0 of PosXAndWidth_ItemLessThan10 gives the x position and entry 1 the width; y and
        // height are fixed.
        notificationAreaTransform.anchoredPosition3D = new Vector3(Constants.PosXAndWidth_ItemLessThan10[0], -12f, 0f);
        notificationAreaTransform.sizeDelta = new Vector2(Constants.PosXAndWidth_ItemLessThan10[1], 24f);

        // One Text takes the output of the text samples and both save samples; only the image
        // sample writes to its own RawImage.
        var sampleText = new GameObject("Sample Output Text").AddComponent<Text>();
        new GameObject("Open Text File Sample").AddComponent<CanvasSampleOpenFileText>().output = sampleText;
        new GameObject("Open Text Files Sample").AddComponent<CanvasSampleOpenFileTextMultiple>().output = sampleText;
        new GameObject("Open Image File Sample").AddComponent<CanvasSampleOpenFileImage>().output = new GameObject("Sample Output Image").AddComponent<RawImage>();
        new GameObject("Save Text File Sample").AddComponent<CanvasSampleSaveFileText>().output = sampleText;
        new GameObject("Save Image File Sample").AddComponent<CanvasSampleSaveFileImage>().output = sampleText;
    }

    private static GameObject Tagged(string name, string tag)
    {
        return new GameObject(name) { tag = tag };
    }

    /// <summary>
    /// Setting transform.parent also adds the child to the parent's child list, which is what
    /// Transform.Find searches; Program.Darkener relies on that to reach "Button Darkener".
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Each field gets a child "Text" as its textComponent. Its rectTransform cast works because
    /// every GameObject is given a RectTransform, and Show prints its anchoredPosition.
    /// </summary>
    private static TMP_InputField Field(string name, string tag)
    {
        var field = Tagged(name, tag).AddComponent<TMP_InputField>();
        field.textComponent = Child(field.gameObject, "Text").AddComponent<TMP_Text>();
        return field;
    }

    private static void Highlight(string name, TMP_InputField source, TMP_InputField characterLayer, TMP_InputField linearLayer)
    {
        var highlight = new GameObject(name);
        var characterHighlight = highlight.AddComponent<CharacterHighlightSyncManager>();
        characterHighlight.InputFieldSource = source;
        characterHighlight.InputFieldToSync = characterLayer;
        highlight.AddComponent<LinearHighlightManager>().InputFieldToPutTextTo = linearLayer;
    }

    /// <summary>
    /// With no tag given, the tag equals the name. The handler is added before
    /// CommandsClickAndCursorHandler, so Program.Send, which walks components in the order they
    /// were added, gives it each pointer event first.
    /// </summary>
    private static T Button<T>(string name, string tag = null) where T : Component
    {
        var button = Tagged(name, tag ?? name);
        var handler = button.AddComponent<T>();
        button.AddComponent<CommandsClickAndCursorHandler>();
        return handler;
    }

    private static void Darkener(Component button)
    {
        Child(button.gameObject, "Button Darkener").AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
    }

    /// <summary>
    /// Show lists every active object with an ImportDialogFader and reads its Image's alpha, so
    /// each dialog needs both components.
    /// </summary>
    private static GameObject Dialog(string name)
    {
        var dialog = new GameObject(name);
        dialog.AddComponent<Image>();
        dialog.AddComponent<ImportDialogFader>();
        return dialog;
    }

    // Blank placeholders for the art the Unity scene holds.
    private static Texture2D Placeholder(string name)
    {
        // A 32×32 RGBA texture; once a script passes it to Cursor.SetCursor, Show prints this name
        // as the cursor.
        return new Texture2D(32, 32, TextureFormat.RGBA32, false) { name = name };
    }
}
