// The game's two scenes, built in code as a scene file would hold them: only the objects, fields and
// button bindings that the scripts look up or use. Fixed labels are Texts named by their translation key;
// texts that the scripts fill start as set_at_runtime. Art is blank placeholder textures.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Builds the two scenes for Engine.Scenes. LoadScene calls each builder with Engine.Loading set,
/// so AddComponent wakes nothing while a scene is being built. Awake and OnEnable first run when
/// LoadScene activates the finished roots, by which time every field set here is in place.
/// </summary>
public static class Scenes
{
    /// <summary>Init's Output, kept to be read once MainScene has replaced the Init scene.</summary>
    public static Text InitOutput;

    /// <summary>
    /// Init's component gets its NetworkTools and its Output label, both on the one root object
    /// named Init.
    /// </summary>
    public static void Init()
    {
        var go = Go("Init", null);
        var init = go.AddComponent<Init>();
        init.NetworkScript = go.AddComponent<NetworkTools>();
        init.Output = InitOutput = Label("Output", go, string.Empty);
    }

    public static void MainScene()
    {
        // The cast to object skips Object's == operator. By now LoadScene has destroyed Init's
        // roots, so the label counts as destroyed, and a plain null check would always say null
        // and its text would never be printed.
        if ((object)InitOutput != null) Console.WriteLine(InitOutput.text);
        var templates = Go("Templates", null);
        // Everything under Templates stays asleep because its parent is inactive. The templates
        // themselves stay active, so copies that Instantiate puts under an active parent wake at
        // once.
        templates.SetActive(false);
        var ui = Go("UIConfig", null).AddComponent<UIConfig>();
        ui.Fade = ui.gameObject.AddComponent<Image>();
        var ctl = Go("Controller", null).AddComponent<Controller>();
        ctl.Font = new Font();

        var domains = Go("DomainConfigGroup", null).AddComponent<DomainConfigGroup>();
        // Casts 0 to 11 to PathwayEnum, giving one DomainConfig per domain, stored in the
        // DomainConfigGroup field named after the member, so each of the twelve names needs a
        // public field of that name. Colours step with i: i = 0 gives (40, 180, 90) and i = 11
        // gives (238, 70, 233), all within a byte.
        for (int i = 0; i < 12; i++)
        {
            var name = (PathwayEnum)i;
            Set(domains, name.ToString(), new DomainConfig
            {
                DomainName = name, L10nName = name.ToString().ToLower(), Sprite = Blank(64, 64),
                Colour = new Color32((byte)(40 + 18 * i), (byte)(180 - 10 * i), (byte)(90 + 13 * i), 255),
                TextColour = new Color32(255, 255, 255, 255),
            });
        }
        var phases = Go("PhaseConfigGroup", null).AddComponent<PhaseConfigGroup>();
        // Field names are in PhaseEnum order, so index i pairs each field with phase_i; i = 4
        // gives the colour (200, 120, 40).
        string[] phaseFields = { "Preparation", "FourtyEightHours", "ThreeMonths", "FirstYear", "Future" };
        for (int i = 0; i < 5; i++)
            Set(phases, phaseFields[i], new PhaseConfig
            {
                PhaseName = (PhaseEnum)i, Colour = new Color32((byte)(50 * i), 120, (byte)(200 - 40 * i), 255),
                TextColour = new Color32(255, 255, 255, 255),
            });
        ctl.Background = Go("Background", null);
        ctl.Background.AddComponent<Image>();
        ctl.Background.SetActive(false);
        var content = ctl.UIContent = Go("UIContent", null);

        // Templates that the scripts instantiate
        ctl.LanguageSelector = Go("LanguageSelector", templates).AddComponent<LanguageSelector>();
        // Six language buttons, each named by its code and holding a Label whose text the scripts
        // fill.
        foreach (var code in new[] { "EN", "CS", "IT", "LT", "NL", "TR" })
            Bttn(code, ctl.LanguageSelector.gameObject, "Label", "set_at_runtime");
        ctl.ConfirmationDialog = Go("ConfirmationDialog", templates).AddComponent<ConfirmationDialog>();
        ctl.ConfirmationDialog.MessageText = Label("MessageText", ctl.ConfirmationDialog.gameObject, "set_at_runtime");
        ctl.ConfirmationDialog.BttnYes = Bttn("BttnYes", ctl.ConfirmationDialog.gameObject, "Label", "set_at_runtime");
        ctl.ConfirmationDialog.BttnNo = Bttn("BttnNo", ctl.ConfirmationDialog.gameObject, "Label", "set_at_runtime");
        var avatar = Go("AvatarDialog", templates).AddComponent<AvatarDialog>();
        avatar.LoadAvatar = Bttn("LoadAvatar", avatar.gameObject, "txt_avatar_load");
        avatar.MakeAvatar = Bttn("MakeAvatar", avatar.gameObject, "txt_avatar_make");
        avatar.DefaultAvatar = Bttn("DefaultAvatar", avatar.gameObject, "txt_avatar_default");
        avatar.Cancel = Bttn("Cancel", avatar.gameObject, "txt_cancel");
        var domainTextIcon = DomainTextIcon("DomainTextIcon", templates).gameObject;
        var domainIcon = Go("DomainIcon", templates);
        domainIcon.AddComponent<UICircle>();
        domainIcon.AddComponent<DomainIcon>();
        Go("Inner", domainIcon).AddComponent<UICircle>();
        Go("Icon", domainIcon).AddComponent<Image>();
        var topicIcon = TopicIcon("TopicIcon", templates).gameObject;
        var stepText = Go("StepTextIcon", templates);
        stepText.AddComponent<Image>();
        Label("StepText", stepText, "set_at_runtime");
        stepText.AddComponent<StepContent>().TopicIconPrefab = topicIcon;
        var stepInput = Go("StepInput", templates).AddComponent<StepInputText>();
        stepInput.StepId = Label("StepId", stepInput.gameObject, "set_at_runtime");
        stepInput.Input = Field("Input", stepInput.gameObject, "Placeholder");
        // Phase0Bttn to Phase4Bttn are label-less buttons stored through Set by field name, so
        // StepInputText needs public fields of exactly these names.
        for (int i = 0; i < 5; i++) Set(stepInput, "Phase" + i + "Bttn", Bttn("Phase" + i + "Bttn", stepInput.gameObject, null));
        stepInput.OkCancel = Bttn("OkCancel", stepInput.gameObject, null);
        stepInput.OK = Blank(16, 16);
        stepInput.Cancel = Blank(16, 16);
        stepInput.Empty = Blank(16, 16);

        // The eight screens
        var splash = Screen<ScreenSplash>(content, "app_title", 0, false, false);
        splash.BttnLang = Bttn("BttnLang", splash.gameObject, "txt_language");
        splash.BttnStart = Bttn("BttnStart", splash.gameObject, "txt_start");
        splash.BttnLang.onClick.AddListener(splash.DisplayLanguageSelector);
        // The lambda reads ctl.ScreenIntro when clicked, not now: the intro screen is only created
        // and stored further down, so binding the value here would bind null.
        splash.BttnStart.onClick.AddListener(() => splash.SwitchViews(ctl.ScreenIntro));
        ctl.ScreenSplash = splash;

        var settings = Screen<ScreenSettings>(content, "txt_settings", 0, false, false);
        settings.BttnBack = Bttn("BttnBack", settings.gameObject, "txt_back");
        settings.BttnLang = Bttn("BttnLang", settings.gameObject, "txt_language");
        settings.BttnReset = Bttn("BttnReset", settings.gameObject, "txt_reset");
        settings.BttnQuit = Bttn("BttnQuit", settings.gameObject, "txt_quit");
        settings.BttnBack.onClick.AddListener(settings.PreviousView);
        settings.BttnLang.onClick.AddListener(settings.DisplayLanguageSelector);
        settings.BttnReset.onClick.AddListener(settings.ResetPlayer);
        settings.BttnQuit.onClick.AddListener(settings.Quit);
        ctl.ScreenSettings = settings;

        var intro = Screen<ScreenIntro>(content, null, 0, false, true);
        for (int i = 1; i <= 3; i++) Set(intro, "Intro" + i, Circle("Intro" + i, intro.gameObject, "txt_intro_" + i));
        for (int i = 0; i < 5; i++)
        {
            // Each phase circle also gets a Button so it can be clicked, with its description
            // circle stored beside it as PhaseNDesc.
            var phase = Circle("Phase" + i, intro.gameObject, "txt_phase_" + i);
            phase.gameObject.AddComponent<Button>();
            Set(intro, "Phase" + i, phase);
            Set(intro, "Phase" + i + "Desc", Circle("Phase" + i + "Desc", intro.gameObject, "txt_phase_" + i + "_desc"));
        }
        var picture = intro.PlayerPicture = Go("PlayerPicture", intro.gameObject).AddComponent<PlayerPicture>();
        picture.PlayerMask = Go("PlayerMask", picture.gameObject);
        picture.PlayerMask.AddComponent<Image>();
        picture.PlayerMask.AddComponent<Button>();
        // The picture sits two levels under PlayerMask, as PlayerMask/Mask/PlayerRawImage, with
        // the Mask component on the middle object.
        picture.PlayerRawImage = Go("PlayerRawImage", Go("Mask", picture.PlayerMask).AddComponent<Mask>().gameObject).AddComponent<RawImage>();
        picture.ImageBorder = Go("ImageBorder", picture.gameObject).AddComponent<UICircle>();
        picture.PlayerNameInput = Field("PlayerNameInput", picture.gameObject, "txt_name_prompt");
        picture.PlayerName = Label("PlayerName", picture.gameObject, "set_at_runtime");
        picture.PlayerName.gameObject.AddComponent<Button>();
        picture.ImSilhouette = Blank(64, 64);
        picture.ImDefault = Blank(128, 128);
        picture.ImOK = Blank(16, 16);
        picture.ImEdit = Blank(16, 16);
        picture.AvatarDialog = avatar;
        // Its label is a Text named _settings whose text is *, so Show prints it as "_settings:
        // *".
        picture.SettingsBttn = Bttn("SettingsBttn", picture.gameObject, "_settings", "*");
        // Reads ScreenBase.activeView at click time, so settings opens from whatever screen is
        // active then.
        picture.SettingsBttn.onClick.AddListener(() => ScreenBase.activeView.SwitchViews(ctl.ScreenSettings));
        ctl.ScreenIntro = intro;

        // After the title come the number of help texts, then whether there are back and next
        // buttons: here one help text and both buttons.
        var summary = Screen<ScreenDomainSummary>(content, null, 1, true, true);
        summary.DomainTextIconPrefab = domainTextIcon;
        summary.DomainIconPrefab = domainIcon;
        summary.DomainRoot = Go("DomainRoot", summary.gameObject);
        ctl.ScreenDomainSummary = summary;

        var topics = Screen<ScreenTopics>(content, null, 3, false, false);
        topics.DomainTextIconPrefab = domainTextIcon;
        topics.TopicIconPrefab = topicIcon;
        topics.Draggable = Go("Draggable", topics.gameObject);
        topics.File = Bin("File", topics.gameObject, "txt_file");
        topics.Trash = Bin("Trash", topics.gameObject, "txt_trash");
        topics.DomainDescription = Label("DomainDescription", topics.gameObject, "set_at_runtime");
        topics.GeneralClick = Bttn("GeneralClick", topics.gameObject, null);
        ctl.ScreenTopics = topics;

        var topicSummary = Screen<ScreenTopicSummary>(content, null, 4, true, true);
        topicSummary.DomainIconPrefab = domainIcon;
        topicSummary.TopicIconPrefab = topicIcon;
        topicSummary.DomainChoices = Go("DomainChoices", topicSummary.gameObject);
        topicSummary.DomainTopics = Go("DomainTopics", topicSummary.gameObject);
        topicSummary.DomainIcon = DomainTextIcon("DomainIcon", topicSummary.gameObject);
        topicSummary.TopicInfo = Label("TopicInfo", topicSummary.gameObject, "set_at_runtime");
        ctl.ScreenTopicSummary = topicSummary;

        var steps = Screen<ScreenSteps>(content, null, 3, true, true);
        steps.DomainIcon = DomainTextIcon("DomainIcon", steps.gameObject);
        steps.TopicIcon = TopicIcon("TopicIcon", steps.gameObject);
        steps.IssueText = Label("IssueText", steps.gameObject, "set_at_runtime");
        steps.StepsContent = Go("StepsContent", steps.gameObject);
        steps.InputStepTextPrefab = stepInput.gameObject;
        ctl.ScreenSteps = steps;

        var roadmap = Screen<ScreenRoadmap>(content, null, 3, true, false);
        roadmap.PDFBttn = Bttn("PDFBttn", roadmap.gameObject, "txt_pdf");
        roadmap.PDFBttn.onClick.AddListener(roadmap.MakePDF);
        roadmap.DomainIconPrefab = domainIcon;
        roadmap.TopicIconPrefab = topicIcon;
        roadmap.StepTextIconPrefab = stepText;
        roadmap.DomainChoices = Go("DomainChoices", roadmap.gameObject);
        roadmap.StepContentList = Go("StepContentList", roadmap.gameObject);
        ctl.ScreenRoadmap = roadmap;
    }

    /// <summary>
    /// Each screen is an inactive object named after its script type, such as ScreenSplash, under
    /// UIContent. Commands reach its parts by paths like ScreenSplash/BttnStart, and it shows only
    /// once a script activates it.
    /// </summary>
    static T Screen<T>(GameObject content, string title, int helpTexts, bool back, bool next) where T : ScreenBase
    {
        var go = Go(typeof(T).Name, content);
        go.SetActive(false);
        var screen = go.AddComponent<T>();
        // With no text given, the title label's text is its own name, the translation key.
        if (title != null) Label(title, go);
        if (back) screen.BackBttn = Bttn("BackBttn", go, "txt_back");
        if (next) screen.NextBttn = Bttn("NextBttn", go, "txt_next");
        // Screens with help get a HelpBttn and an InfoPanel holding helpTexts labels, HelpText0 to
        // HelpText(n - 1) (for example HelpText0 to HelpText2 for three), plus a close button
        // bound to PanelHide.
        if (helpTexts > 0)
        {
            screen.HelpBttn = Bttn("HelpBttn", go, "_help", "?");
            screen.InfoPanel = Go("InfoPanel", go);
            for (int i = 0; i < helpTexts; i++) Label("HelpText" + i, screen.InfoPanel, "set_at_runtime");
            Bttn("CloseBttn", screen.InfoPanel, "txt_close").onClick.AddListener(screen.PanelHide);
        }
        return screen;
    }

    static DomainTextIcon DomainTextIcon(string name, GameObject parent)
    {
        var go = Go(name, parent);
        go.AddComponent<UICircle>();
        Label("DomainName", go, "set_at_runtime");
        return go.AddComponent<DomainTextIcon>();
    }

    /// <summary>
    /// Builds the topic icon used both as a template and inside the steps screen. Its background,
    /// texts and disable image are child objects reached through the TopicIcon fields.
    /// </summary>
    static TopicIcon TopicIcon(string name, GameObject parent)
    {
        var go = Go(name, parent);
        go.AddComponent<Image>();
        go.AddComponent<CanvasGroup>();
        var icon = go.AddComponent<TopicIcon>();
        icon.TopicBG = Go("TopicBG", go).AddComponent<Image>();
        icon.TopicText = Label("TopicText", go, "set_at_runtime");
        icon.NumText = Label("NumText", go, "set_at_runtime");
        icon.DisableIcon = Go("disable", go).AddComponent<Image>();
        return icon;
    }

    static DropTarget Bin(string name, GameObject screen, string label)
    {
        // The target has two levels: an outer FileBin or TrashBin object holds the target itself,
        // named File or Trash, giving paths such as ScreenTopics/FileBin/File.
        var go = Go(name, Go(name + "Bin", screen));
        go.AddComponent<Image>();
        // The same object takes clicks through ClickTarget and drops through DropTarget.
        go.AddComponent<ClickTarget>();
        Label(label, go);
        return go.AddComponent<DropTarget>();
    }

    static UICircle Circle(string name, GameObject parent, string label)
    {
        var circle = Go(name, parent).AddComponent<UICircle>();
        Label(label, circle.gameObject);
        return circle;
    }

    static InputField Field(string name, GameObject parent, string placeholder)
    {
        var go = Go(name, parent);
        go.AddComponent<Image>();
        var field = go.AddComponent<InputField>();
        // A placeholder named Placeholder reads set_at_runtime. Any other is a Text named by its
        // translation key whose text is that key, as with txt_name_prompt. The typed text goes to
        // a separate child named Text.
        field.placeholder = Label(placeholder, go, placeholder == "Placeholder" ? "set_at_runtime" : null);
        field.textComponent = Label("Text", go, "set_at_runtime");
        return field;
    }

    /// <summary>
    /// A null label gives a button with no Text child; a null text gives a label that reads its own
    /// name.
    /// </summary>
    static Button Bttn(string name, GameObject parent, string label, string text = null)
    {
        var go = Go(name, parent);
        go.AddComponent<Image>();
        if (label != null) Label(label, go, text);
        return go.AddComponent<Button>();
    }

    static Text Label(string name, GameObject parent, string text = null)
    {
        var label = Go(name, parent).AddComponent<Text>();
        label.text = text ?? name;
        return label;
    }

    static GameObject Go(string name, GameObject parent)
    {
        // new GameObject puts the object among Engine.Roots. SetParent then takes it out and
        // places it under the parent, and false keeps its local position as it is.
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// A sprite over a new texture of the given size, for example 64 by 64 for the domain sprites.
    /// </summary>
    static Sprite Blank(int width, int height) => new Sprite { texture = new Texture2D(width, height) };

    /// <summary>
    /// Type.GetField finds public fields by exact name only. A missing or misspelt field gives
    /// null, and SetValue on that throws NullReferenceException out of the scene build.
    /// </summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);
}
