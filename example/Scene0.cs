// Scene 0, the entrance hall: the objects its scene file would hold, in the order their Awakes need.
using UnityEngine;
using UnityEngine.UI;
using static Example.Host;

namespace Example
{
    public static class Scene0
    {
        /// <summary>
        /// Indices into the hall's cursor textures. The cursor watch at the end of Build names them
        /// in this same order: 0 normal, 1 on, 2 off.
        /// </summary>
        public const int CursorNormal = 0, CursorOn = 1, CursorOff = 2;

        /// <summary>
        /// Labels for the first three window-size toggles. The toggle built from WindowSizes[i] has
        /// index i, and that index is passed to ResizeWindow.
        /// </summary>
        public static readonly string[] WindowSizes = { "1280×720", "1920×1080", "960×540" };

        public static void Build()
        {
            GameObject mainCamera = Make("MainCamera", null, new Vector3(0f, 0f, -10f), typeof(Camera), typeof(CameraBackgroundFader), typeof(ScreenManagerCamera));
            mainCamera.tag = "MainCamera";
            GameObject letterbox = Make("LetterboxCamera", null, typeof(Camera));
            // The standard size 1280×720 matches the UI layout below: x positions stay within ±640
            // and y within ±360.
            SF(letterbox.AddComponent<ScreenManager>(), "itsStandardSize", new Vector2Int(1280, 720));
            GameObject uiCamera = Make("UiCamera", null, new Vector3(0f, 0f, -10f), typeof(Camera), typeof(ScreenManagerCamera));
            // An orthographic size is half the view's height, so 360 gives 720 world units top to
            // bottom, one unit per pixel of the 720-high standard size. Depth 1 draws this camera
            // after any camera of lower depth.
            uiCamera.GetComponent<Camera>().orthographicSize = 360f;
            uiCamera.GetComponent<Camera>().depth = 1f;

            SF(Make("SpriteProvider", null).AddComponent<GameSpriteProvider0>(), "itsBaseTexture", Blank(1024, 1024));
            GameObject audio = Make("AudioPlayer", null, typeof(AudioSource));
            // The clips are meant to be played on request, so nothing starts when the object
            // wakes.
            audio.GetComponent<AudioSource>().playOnAwake = false;
            Clips(audio.AddComponent<AudioClipPlayer0>());
            GameObject fader = Ui("GlobalFader", null, 0f, 0f, typeof(Image), typeof(FaderSpriteSetup0), typeof(GlobalFader));
            fader.GetComponent<Image>().color = Color.black;

            GameObject hall = Ui("EntranceHall", null, 0f, 0f);
            Transform root = hall.transform;
            Ui("FenrilixImage", root, 0f, 300f, typeof(Image));
            Ui("TitleImage", root, 0f, 200f, typeof(Image));
            GameObject entryGroup = Ui("EntryGroup", root, -200f, 120f);
            // Nine name slots, 30 units apart going down: slot i + 1 sits at y = -30·i, so slot 3
            // is at -60. The slots watch inverts this from the selector's height.
            Text[] entryMenu = Array(9, i => Ui("EntryName" + (i + 1), entryGroup.transform, 0f, -30f * i, typeof(Text)).GetComponent<Text>());
            // The selector sits 40 units left of the slots. Its pointer, its vacant mark and the
            // name field are its children, so they move with it from slot to slot.
            Transform selector = Ui("EntrySelector", entryGroup.transform, -40f, 0f).transform;
            Ui("EntryPointer", selector, 0f, 0f, typeof(Image));
            Ui("EntryVacant", selector, 40f, 0f, typeof(Image));
            // The name field sits at the same spot as the vacant mark, beside the pointer, and
            // carries the input help image under it.
            GameObject entryInput = Ui("EntryInput", selector, 40f, 0f, typeof(Image), typeof(InputField));
            Ui("InputHelpImage", entryInput.transform, 0f, -120f, typeof(Image));
            InitialHelpAction initialHelp = Ui("InitialHelp", root, 200f, 0f, typeof(Image)).AddComponent<InitialHelpAction>();

            // The four corner buttons sit on the bottom row at y -320. Quit and help are on the
            // left, audio and window size on the right.
            UiButtonSwitcher quit = Button("QuitButton", root, -560f, -320f);
            UiButtonSwitcher help = Button("HelpButton", root, -480f, -320f);
            UiButtonSwitcher audioButton = Button("AudioButton", root, 480f, -320f);
            UiButtonSwitcher winSize = Button("WinSizeButton", root, 560f, -320f);

            // The guide body and its three images start out inactive, so the guide watch reports
            // "hidden" until something turns them on.
            GameObject guideBody = Inactive(Ui("GuideBody", root, 0f, -200f));
            Ui("CenterGuide", guideBody.transform, 0f, 0f, typeof(Image));
            Ui("LeftGuide", guideBody.transform, -400f, 0f, typeof(Image));
            Ui("RightGuide", guideBody.transform, 400f, 0f, typeof(Image));
            Inactive(Ui("GuideNote", root, 0f, -280f, typeof(Image)));

            Transform helpPanel = Inactive(Ui("HelpPanel", root, 0f, 0f, typeof(Image))).transform;
            Ui("HelpFrame", helpPanel, 0f, 0f, typeof(Image));
            Ui("HelpContent", helpPanel, 0f, -20f, typeof(Image));
            // Seven page buttons across the panel top: x = -360 + 120·i, so i = 0 gives -360 and i
            // = 6 gives 360. The labels on the next line share those positions.
            UiButtonSwitcher[] pageButtons = Array(7, i => Button("PageButton" + (i + 1), helpPanel, -360f + 120f * i, 260f));
            for (int i = 0; i < 7; i++) Ui("PageLabel" + (i + 1), helpPanel, -360f + 120f * i, 260f, typeof(Image));
            UiButtonSwitcher closeHelp = Button("CloseButton", helpPanel, 560f, 260f);

            Transform settingPanel = Inactive(Ui("SettingPanel", root, 0f, 0f, typeof(Image))).transform;
            // The audio and window-size sub-panels both hang under the setting panel. Each
            // sub-panel has its own close button, and both close buttons are handed to the setting
            // manager together.
            Transform audioSetting = Inactive(Ui("AudioSetting", settingPanel, 0f, 0f, typeof(Image))).transform;
            Ui("AudioLabel", audioSetting, -200f, 40f, typeof(Image));
            GameObject slider = Ui("AudioVolumeSlider", audioSetting, 0f, 40f, typeof(Slider));
            // With a range that tops out at 100, the panel watch reads the volume as a whole
            // number up to 100.
            slider.GetComponent<Slider>().maxValue = 100f;
            Ui("Background", slider.transform, 0f, 0f, typeof(Image));
            Ui("Fill", Ui("Fill Area", slider.transform, 0f, 0f).transform, 0f, 0f, typeof(Image));
            // Only the slider handle gets a click receiver, with a 16-unit radius. Buttons get 24
            // units.
            Receiver(Ui("Handle", Ui("Handle Slide Area", slider.transform, 0f, 0f).transform, 0f, 0f, typeof(Image)), 16f);
            UiSliderSwitcher sliderSwitcher = slider.AddComponent<UiSliderSwitcher>();
            // These cursor indices are set directly on the fields, while the buttons and toggles
            // get theirs by field name.
            sliderSwitcher.itsOnCursor = CursorOn;
            sliderSwitcher.itsOffCursor = CursorOff;
            UiButtonSwitcher closeAudio = Button("CloseButtonA", audioSetting, 560f, 260f);
            Ui("AudioNote", Ui("AudioInfo", audioSetting, 0f, -60f, typeof(Image)).transform, 0f, 0f, typeof(Image));

            Transform winSizeSetting = Inactive(Ui("WinSizeSetting", settingPanel, 0f, 0f, typeof(Image))).transform;
            Ui("WinSizeLabel", winSizeSetting, -200f, 160f, typeof(Image));
            UiButtonSwitcher closeWinSize = Button("CloseButtonW", winSizeSetting, 560f, 260f);
            // Five toggles: the three sizes, "Full Screen", and a fifth one with an empty label.
            string[] labels = { WindowSizes[0], WindowSizes[1], WindowSizes[2], "Full Screen", "" };
            // Toggles step down 50 units from y 100: 100, 50, 0, -50, -100.
            Toggle[] toggles = Array(labels.Length, i => WindowToggle("WinSizeToggle" + i, winSizeSetting, 100f - 50f * i, labels[i]));
            UiButtonSwitcher fitButton = Button("FitButton", winSizeSetting, 300f, -150f);

            // The ending panel is built inactive and reaches the controller only through its
            // itsEnding field.
            GameObject ending = Inactive(Ui("Ending", root, 0f, 0f, typeof(Image)));
            ending.AddComponent<EndingAction>();

            // The hall's own components, in the order of the project's script execution order.
            SF(hall.AddComponent<UiTabButton>(), "itsTabButton", pageButtons);
            // The hall passes an empty array, since it has no world objects of its own. Scene 1
            // passes its GameWorld root here.
            SF(hall.AddComponent<GameStatusHolder>(), "itsGameWorld", new GameObject[0]);
            UserData(hall);
            PlayerEntryManagerM entry = hall.AddComponent<PlayerEntryManagerM>();
            SF(entry, "itsEntryMenu", entryMenu);
            SF(entry, "itsEntryGroup", entryGroup);
            SF(entry, "itsEntrySelector", selector);
            SF(entry, "itsInitialHelp", initialHelp);
            hall.AddComponent<GameStatusMigrator>();
            // The hall's mouse handling uses the UI camera, the one whose view matches the
            // 1280×720 layout.
            Mouse(hall, 3, uiCamera.GetComponent<Camera>());
            hall.AddComponent<EntranceHallUiSetup>();
            OperationGuideManager guide = hall.AddComponent<OperationGuideManager>();
            HelpManager helpManager = hall.AddComponent<HelpManager>();
            SF(helpManager, "itsAlphaTexture", Blank(2048, 1536));
            SF(helpManager, "itsCloseButton", closeHelp);
            SettingManager settings = hall.AddComponent<SettingManager>();
            // Both close buttons go to the setting manager, whichever sub-panel is open.
            SF(settings, "itsCloseButton", new[] { closeAudio, closeWinSize });
            AudioVolumeSettingSd audioSettings = hall.AddComponent<AudioVolumeSettingSd>();
            ScreenSizeSelectorTg sizeSelector = hall.AddComponent<ScreenSizeSelectorTg>();
            SF(sizeSelector, "itsWindowSizeToggle", toggles);
            SF(sizeSelector, "itsFitWindowButton", fitButton.GetComponent<Button>());
            EntranceHallController controller = hall.AddComponent<EntranceHallController>();
            SF(controller, "itsEnding", ending);
            SF(controller, "itsOperationGuide", guide);
            SF(controller, "itsSettingManager", settings);
            SF(controller, "itsHelpManager", helpManager);
            SF(controller, "itsQuitButton", quit);
            SF(controller, "itsHelpButton", help);
            SF(controller, "itsAudioButton", audioButton);
            SF(controller, "itsWinSizeButton", winSize);
            SF(controller, "itsBackgroundFader", mainCamera.GetComponent<CameraBackgroundFader>());
            // Scene id 0 matches the index that Program passes to LoadScene at start.
            SF(hall.AddComponent<SceneMasterController>(), "itsSceneId", 0);

            // What the scene wires to the buttons' onClick, the field's onEndEdit and the slider's onValueChanged.
            OnClick(quit.GetComponent<Button>(), controller.CommandQuit);
            OnClick(help.GetComponent<Button>(), controller.CommandHelp);
            OnClick(audioButton.GetComponent<Button>(), controller.CommandAudio);
            OnClick(winSize.GetComponent<Button>(), controller.CommandWinSize);
            UiTabButton tabs = hall.GetComponent<UiTabButton>();
            for (int i = 0; i < 7; i++)
            {
                // A C# for loop reuses one variable across iterations, so a lambda that captured i
                // would see 7 after the loop. The copy gives button 3 the page 2.
                int page = i;
                OnClick(pageButtons[i].GetComponent<Button>(), () => tabs.TabClick(page));
            }
            OnClick(closeHelp.GetComponent<Button>(), helpManager.CloseHelp);
            OnClick(closeAudio.GetComponent<Button>(), settings.CloseSetting);
            // Both settings close buttons call the same CloseSetting, so it has to work for either
            // sub-panel.
            OnClick(closeWinSize.GetComponent<Button>(), settings.CloseSetting);
            for (int i = 0; i < toggles.Length; i++)
            {
                // Same per-iteration copy as for the page buttons, so toggle 4 resizes with index
                // 3 ("Full Screen").
                int index = i;
                OnClick(toggles[i], () => sizeSelector.ResizeWindow(index));
            }
            OnClick(fitButton.GetComponent<Button>(), sizeSelector.FitWindow);
            OnValueChanged(slider.GetComponent<Slider>(), audioSettings.ChangeVolume);
            // The typed name reaches the entry manager when editing of the field ends.
            OnEndEdit(entryInput.GetComponent<InputField>(), entry.InputEntryName);

            // What the screen shows: the slots with the selector, the open panel, the guide and the cursor.
            Watch("slots", () => entryGroup.activeInHierarchy ? string.Join("  ", Array(9, i =>
                (i == Mathf.RoundToInt(-selector.localPosition.y / 30f) ? ">" : "") + (i + 1) + " " + (entryMenu[i].text == "" ? "(vacant)" : entryMenu[i].text))) : null);
            // The help page is 1 plus the index of the first page button that is not interactable.
            // With the third one off the watch shows "page 3"; with all of them on, FindIndex
            // gives -1 and it shows "page 0". The checks run in order (help, audio, window, name
            // entry, menu), and the first panel found active wins.
            Watch("panel", () => helpPanel.gameObject.activeInHierarchy ? "help, page " + (1 + System.Array.FindIndex(pageButtons, b => !b.GetComponent<Button>().interactable))
                : audioSetting.gameObject.activeInHierarchy ? "settings, volume " + Mathf.RoundToInt(slider.GetComponent<Slider>().value)
                : winSizeSetting.gameObject.activeInHierarchy ? "settings, window " + Screen.width + "×" + Screen.height + (Screen.fullScreen ? " full screen" : "")
                : entryInput.activeInHierarchy ? "name entry" : entryGroup.activeInHierarchy ? "menu" : null);
            // This reflects only whether the guide body is active in the hierarchy, not which
            // guide images are visible.
            Watch("guide", () => guideBody.activeInHierarchy ? "shown" : "hidden");
            // This reads the cursor textures held by the hall's MouseCursorManager, so the next
            // watch can match Cursor.current against them by reference.
            Texture2D[] cursors = (Texture2D[])Field(hall.GetComponent<MouseCursorManager>(), "itsCursorM");
            // A null cursor hides the line. Otherwise the cursor's position in that array picks
            // its name, matching the CursorNormal/On/Off indices.
            Watch("cursor", () => Cursor.current == null ? null : new[] { "normal", "on", "off" }[System.Array.IndexOf(cursors, Cursor.current)]);
        }

        /// <summary>
        /// Adds a click receiver and a circular 2D collider of the given radius, and returns the
        /// same object so calls can be nested.
        /// </summary>
        static GameObject Receiver(GameObject g, float radius)
        {
            g.AddComponent<MouseClickReceiver>();
            g.AddComponent<Collider2D>().radius = radius;
            return g;
        }

        /// <summary>
        /// A clickable image button at (x, y) under parent. Its switcher gets the on and off cursor
        /// indices, and the caller gets the switcher back to reach the Button.
        /// </summary>
        static UiButtonSwitcher Button(string name, Transform parent, float x, float y)
        {
            GameObject g = Receiver(Ui(name, parent, x, y, typeof(Image), typeof(Button)), 24f);
            UiButtonSwitcher switcher = g.AddComponent<UiButtonSwitcher>();
            SF(switcher, "itsOnCursor", CursorOn);
            SF(switcher, "itsOffCursor", CursorOff);
            return switcher;
        }

        /// <summary>
        /// A window-size toggle. Its background is the click target, and a TextMeshPro label sits
        /// 60 units to the right. Callers get the Toggle itself for selection and click wiring.
        /// </summary>
        static Toggle WindowToggle(string name, Transform parent, float y, string label)
        {
            GameObject g = Ui(name, parent, 0f, y, typeof(Toggle));
            GameObject background = Receiver(Ui("Background", g.transform, 0f, 0f, typeof(Image)), 16f);
            Ui("Checkmark", background.transform, 0f, 0f, typeof(Image));
            Ui("Label", g.transform, 60f, 0f, typeof(TMPro.TextMeshProUGUI), typeof(TextProxyTmp)).GetComponent<TMPro.TextMeshProUGUI>().text = label;
            UiToggleSwitcher switcher = g.AddComponent<UiToggleSwitcher>();
            SF(switcher, "itsOnCursor", CursorOn);
            SF(switcher, "itsOffCursor", CursorOff);
            return g.GetComponent<Toggle>();
        }
    }
}
