// PlayerInputActions: the C# class of the PlayerInputActions.inputactions asset, in the form the Input System's
// "Generate C# Class" option writes it. Maps: Daifu (the player in the game world) and UI (the Input System's
// default UI map). PlayerInputWrapper implements both callback interfaces; InputManager registers the class in DI.
//
// Daifu (keyboard and mouse):
//   Horizontal      WASD / arrow keys     Vector2 move (x: left-right, y: depth)
//   MousePos        mouse position        Vector2
//   Fire            left mouse button     shoot
//   Melee           right mouse button    melee / charge while held
//   Rush            Shift                 run while held, rush on press
//   Jump            Space
//   Reload          R
//   Bag             Tab
//   Pick            E                     pick up what is nearby
//   ScreenPress     touch press
//   ExChangeWeapon  1 / 2 previous / next weapon, 3 / 4 previous / next armor, Q next weapon
//   UseFlower       F
// UI: Navigate WASD / arrows, Submit Enter, Cancel Escape (pause), Point mouse position (aim), Click left button,
//   ScrollWheel mouse wheel, MiddleClick / RightClick mouse buttons, TrackedDevice* XR controllers, ItemClick left
//   button (touch press): click / drag items in the world and in the bag, so it stays on while the pause turns Daifu off.

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

public partial class @PlayerInputActions : IInputActionCollection2, IDisposable
{
    /// <summary>
    /// Builds one input action asset from an inline JSON definition and exposes it through the
    /// asset property, which is set once here and never replaced. The asset holds two action maps,
    /// player gameplay and UI, with keyboard, mouse, touch and XR bindings and three control
    /// schemes. The constructor parses the JSON and caches each action in a readonly field. The
    /// whole-asset members forward to the asset, while the DaifuActions and UIActions structs,
    /// created on each access to Daifu or UI, read those cached fields through a reference back to
    /// this object. Receivers of IDaifuActions or IUIActions are wired to each action's started,
    /// performed and canceled events and tracked in one list per map, and nothing fires until
    /// Enable is called on the asset or a map.
    /// </summary>
    public InputActionAsset asset { get; }

    /// <summary>
    /// Parsing and all lookups happen once, here. Every FindActionMap and FindAction call passes
    /// throwIfNotFound: true, so renaming a map or action in the JSON without changing the matching
    /// lookup makes construction throw instead of leaving a null field. The actions of a freshly
    /// parsed asset start disabled.
    /// </summary>
    public @PlayerInputActions()
    {
        // Each binding carries a group that matches one control scheme's bindingGroup
        // (Keyboard&Mouse, Touch or XR), and that group is what bindingMask filters on. Composite
        // entries such as WASD, Arrows, NumberKeys and QuickSwitch have no device path of their
        // own; the parts that follow them, marked isPartOfComposite, feed that composite's up,
        // down, left and right inputs. Horizontal and MousePos set initialStateCheck, so a key
        // already held or a pointer already in place when the map is enabled produces a value at
        // once rather than on the next change.
        asset = InputActionAsset.FromJson(@"{
    ""name"": ""PlayerInputActions"",
    ""maps"": [
        {
            ""name"": ""Daifu"",
            ""id"": ""3759d4b2-d64d-53fa-88b3-6146f73da4ec"",
            ""actions"": [
                {""name"": ""Horizontal"", ""type"": ""Value"", ""id"": ""51aca7c4-72da-591f-b5f5-b75b467013e2"", ""expectedControlType"": ""Vector2"", ""initialStateCheck"": true},
                {""name"": ""MousePos"", ""type"": ""Value"", ""id"": ""10774e46-964f-5819-a512-ac41bc2135a5"", ""expectedControlType"": ""Vector2"", ""initialStateCheck"": true},
                {""name"": ""Fire"", ""type"": ""Button"", ""id"": ""c616ad69-514a-5e0c-83b1-34862a1573dc"", ""expectedControlType"": ""Button""},
                {""name"": ""Melee"", ""type"": ""Button"", ""id"": ""5e31538d-980c-59a9-bc29-c99bd0b69867"", ""expectedControlType"": ""Button""},
                {""name"": ""Rush"", ""type"": ""Button"", ""id"": ""63a9087f-03fc-5b67-a694-9bfdfb1657e9"", ""expectedControlType"": ""Button""},
                {""name"": ""Jump"", ""type"": ""Button"", ""id"": ""f15527a8-7eb3-5a60-904d-9b327c75e569"", ""expectedControlType"": ""Button""},
                {""name"": ""Reload"", ""type"": ""Button"", ""id"": ""61f05725-e829-507e-88c0-90b3883511a3"", ""expectedControlType"": ""Button""},
                {""name"": ""Bag"", ""type"": ""Button"", ""id"": ""e2cad8d0-ba8a-510f-ad60-f0b528dab06e"", ""expectedControlType"": ""Button""},
                {""name"": ""Pick"", ""type"": ""Button"", ""id"": ""e15b116d-9147-5b0e-82cd-de179da615cf"", ""expectedControlType"": ""Button""},
                {""name"": ""ScreenPress"", ""type"": ""Button"", ""id"": ""dca4d31b-c9ea-5627-abe4-5d8f5970e29d"", ""expectedControlType"": ""Button""},
                {""name"": ""ExChangeWeapon"", ""type"": ""Value"", ""id"": ""10e9b40c-d598-58a4-9a35-f5d83c3fe234"", ""expectedControlType"": ""Vector2""},
                {""name"": ""UseFlower"", ""type"": ""Button"", ""id"": ""db198f78-1690-573c-9789-57e173394943"", ""expectedControlType"": ""Button""}
            ],
            ""bindings"": [
                {""name"": ""WASD"", ""id"": ""a49823ed-7bc3-5acf-9da0-90995c40dbc4"", ""path"": ""2DVector"", ""action"": ""Horizontal"", ""isComposite"": true},
                {""name"": ""up"", ""id"": ""66592f63-11d2-5daf-aaae-9ae71b332a65"", ""path"": ""<Keyboard>/w"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Horizontal"", ""isPartOfComposite"": true},
                {""name"": ""down"", ""id"": ""6027a172-d283-5ebc-b37e-98776c4ef7b9"", ""path"": ""<Keyboard>/s"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Horizontal"", ""isPartOfComposite"": true},
                {""name"": ""left"", ""id"": ""e858c14c-a340-5301-9d7c-2efff3106964"", ""path"": ""<Keyboard>/a"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Horizontal"", ""isPartOfComposite"": true},
                {""name"": ""right"", ""id"": ""265e8a2c-30b1-523c-86f4-cf59a3b60978"", ""path"": ""<Keyboard>/d"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Horizontal"", ""isPartOfComposite"": true},
                {""name"": ""Arrows"", ""id"": ""6817dd1f-5675-5833-8ebf-13bddf45909f"", ""path"": ""2DVector"", ""action"": ""Horizontal"", ""isComposite"": true},
                {""name"": ""up"", ""id"": ""035f8276-12b7-51df-bef4-54df2898ef66"", ""path"": ""<Keyboard>/upArrow"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Horizontal"", ""isPartOfComposite"": true},
                {""name"": ""down"", ""id"": ""ff9e6591-b24e-5b97-b6db-f7b9715b7780"", ""path"": ""<Keyboard>/downArrow"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Horizontal"", ""isPartOfComposite"": true},
                {""name"": ""left"", ""id"": ""fd515d60-ff52-5f27-b7bc-a68fcc46c924"", ""path"": ""<Keyboard>/leftArrow"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Horizontal"", ""isPartOfComposite"": true},
                {""name"": ""right"", ""id"": ""25779d5e-eee4-5bba-831b-24f216e2fdc7"", ""path"": ""<Keyboard>/rightArrow"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Horizontal"", ""isPartOfComposite"": true},
                {""id"": ""fe958455-a232-5f43-985d-e2700e68bdb7"", ""path"": ""<Mouse>/position"", ""groups"": ""Keyboard&Mouse"", ""action"": ""MousePos""},
                {""id"": ""eb9c5b32-58db-510d-8518-18820f78a345"", ""path"": ""<Mouse>/leftButton"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Fire""},
                {""id"": ""a1e3a6dc-4ece-50fd-b195-d2488b5c3d44"", ""path"": ""<Mouse>/rightButton"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Melee""},
                {""id"": ""95c8d40e-b550-5658-832f-a5ae8a401059"", ""path"": ""<Keyboard>/shift"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Rush""},
                {""id"": ""d83c644a-c1c8-589d-8ed1-7d087eb5b2b4"", ""path"": ""<Keyboard>/space"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Jump""},
                {""id"": ""cc7006b1-65ff-59e8-b6fa-79ee2bd088d6"", ""path"": ""<Keyboard>/r"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Reload""},
                {""id"": ""f28781b0-426d-54ef-af74-053c255f79cc"", ""path"": ""<Keyboard>/tab"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Bag""},
                {""id"": ""f20a2624-a244-5ee6-a87f-09ee8f628f74"", ""path"": ""<Keyboard>/e"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Pick""},
                {""id"": ""e01f7f87-035e-51d6-89d4-fa5f77796392"", ""path"": ""<Touchscreen>/press"", ""groups"": ""Touch"", ""action"": ""ScreenPress""},
                {""name"": ""NumberKeys"", ""id"": ""95da6a70-0955-57de-8d54-5de1c87c4304"", ""path"": ""2DVector(mode=1)"", ""action"": ""ExChangeWeapon"", ""isComposite"": true},
                {""name"": ""left"", ""id"": ""c208d754-bbdf-51e3-bb8a-8012945fb05c"", ""path"": ""<Keyboard>/1"", ""groups"": ""Keyboard&Mouse"", ""action"": ""ExChangeWeapon"", ""isPartOfComposite"": true},
                {""name"": ""right"", ""id"": ""6fcc22c1-f850-5d0e-a720-c6f391ce2a1e"", ""path"": ""<Keyboard>/2"", ""groups"": ""Keyboard&Mouse"", ""action"": ""ExChangeWeapon"", ""isPartOfComposite"": true},
                {""name"": ""down"", ""id"": ""08e318fe-0853-5636-b773-67080d312a97"", ""path"": ""<Keyboard>/3"", ""groups"": ""Keyboard&Mouse"", ""action"": ""ExChangeWeapon"", ""isPartOfComposite"": true},
                {""name"": ""up"", ""id"": ""42bafa9e-36ad-5f0d-98ee-e674de45bcf6"", ""path"": ""<Keyboard>/4"", ""groups"": ""Keyboard&Mouse"", ""action"": ""ExChangeWeapon"", ""isPartOfComposite"": true},
                {""name"": ""QuickSwitch"", ""id"": ""dfa488ed-eb77-53ed-9421-cf9e2314ff5b"", ""path"": ""2DVector(mode=1)"", ""action"": ""ExChangeWeapon"", ""isComposite"": true},
                {""name"": ""right"", ""id"": ""e84f0c32-8794-5d24-954d-bc90d987424f"", ""path"": ""<Keyboard>/q"", ""groups"": ""Keyboard&Mouse"", ""action"": ""ExChangeWeapon"", ""isPartOfComposite"": true},
                {""id"": ""ccaef929-d979-5140-898f-fac5a7991637"", ""path"": ""<Keyboard>/f"", ""groups"": ""Keyboard&Mouse"", ""action"": ""UseFlower""}
            ]
        },
        {
            ""name"": ""UI"",
            ""id"": ""4b0af4b3-0acb-5bf1-9b5a-fa60512810ae"",
            ""actions"": [
                {""name"": ""Navigate"", ""type"": ""PassThrough"", ""id"": ""5a4fb66e-87a6-5098-9b90-f072755e70ee"", ""expectedControlType"": ""Vector2""},
                {""name"": ""Submit"", ""type"": ""Button"", ""id"": ""e86e88b3-c091-5411-b534-406b19997f69"", ""expectedControlType"": ""Button""},
                {""name"": ""Cancel"", ""type"": ""Button"", ""id"": ""8b5f3f17-a69d-5146-9d1f-5e79bdd25b44"", ""expectedControlType"": ""Button""},
                {""name"": ""Point"", ""type"": ""PassThrough"", ""id"": ""7a44d7a6-cab8-5784-ad92-108aa754a134"", ""expectedControlType"": ""Vector2""},
                {""name"": ""Click"", ""type"": ""PassThrough"", ""id"": ""b8f9578b-e6d0-5887-b668-71c46b1d3051"", ""expectedControlType"": ""Button""},
                {""name"": ""ScrollWheel"", ""type"": ""PassThrough"", ""id"": ""c08cd753-ae76-5fdd-adb0-8b33a84d1aad"", ""expectedControlType"": ""Vector2""},
                {""name"": ""MiddleClick"", ""type"": ""PassThrough"", ""id"": ""19f456e3-cde6-5bf4-babb-ecb527519436"", ""expectedControlType"": ""Button""},
                {""name"": ""RightClick"", ""type"": ""PassThrough"", ""id"": ""d85af412-ff80-5b9e-9168-1a571ef3ab65"", ""expectedControlType"": ""Button""},
                {""name"": ""TrackedDevicePosition"", ""type"": ""PassThrough"", ""id"": ""d93f3d0c-bb7f-5fe3-b815-60eb1ac4404c"", ""expectedControlType"": ""Vector3""},
                {""name"": ""TrackedDeviceOrientation"", ""type"": ""PassThrough"", ""id"": ""a9b5d8f4-f86b-53cc-af03-8260c9d32304"", ""expectedControlType"": ""Quaternion""},
                {""name"": ""ItemClick"", ""type"": ""Button"", ""id"": ""25bd660b-3258-5523-80e7-866a4d1e3a6f"", ""expectedControlType"": ""Button""}
            ],
            ""bindings"": [
                {""name"": ""WASD"", ""id"": ""30d76ff0-624c-50ea-a47b-33d9ff99c7a4"", ""path"": ""2DVector"", ""action"": ""Navigate"", ""isComposite"": true},
                {""name"": ""up"", ""id"": ""814f43e3-20db-570a-886b-56ef1be73eaa"", ""path"": ""<Keyboard>/w"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Navigate"", ""isPartOfComposite"": true},
                {""name"": ""down"", ""id"": ""f8103332-b51c-59ea-8ef3-99437cc6bef1"", ""path"": ""<Keyboard>/s"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Navigate"", ""isPartOfComposite"": true},
                {""name"": ""left"", ""id"": ""155ab2e3-3e8a-51a6-9202-f8158cfffaa0"", ""path"": ""<Keyboard>/a"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Navigate"", ""isPartOfComposite"": true},
                {""name"": ""right"", ""id"": ""cc1796c4-8b9f-5f38-9ed6-5475e659005d"", ""path"": ""<Keyboard>/d"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Navigate"", ""isPartOfComposite"": true},
                {""name"": ""Arrows"", ""id"": ""e0a8db9d-7741-52bc-a325-5bda06969d22"", ""path"": ""2DVector"", ""action"": ""Navigate"", ""isComposite"": true},
                {""name"": ""up"", ""id"": ""f83224b9-e765-5f75-9df2-97dbdc85f687"", ""path"": ""<Keyboard>/upArrow"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Navigate"", ""isPartOfComposite"": true},
                {""name"": ""down"", ""id"": ""91a9d69e-3b42-55eb-bc08-273028f2f793"", ""path"": ""<Keyboard>/downArrow"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Navigate"", ""isPartOfComposite"": true},
                {""name"": ""left"", ""id"": ""b09d0f50-0f37-567c-b127-2064f82667e8"", ""path"": ""<Keyboard>/leftArrow"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Navigate"", ""isPartOfComposite"": true},
                {""name"": ""right"", ""id"": ""64548e97-23ec-55ca-ae94-4a286826deb1"", ""path"": ""<Keyboard>/rightArrow"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Navigate"", ""isPartOfComposite"": true},
                {""id"": ""763add4b-6432-572f-ad12-79596f7a8039"", ""path"": ""<Keyboard>/enter"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Submit""},
                {""id"": ""993119b6-9f6a-5ee3-a567-1f393e7cd749"", ""path"": ""<Keyboard>/numpadEnter"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Submit""},
                {""id"": ""5ca94330-5f02-5a95-96b2-70ea62f474a8"", ""path"": ""<Keyboard>/escape"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Cancel""},
                {""id"": ""1e43d8bc-b509-565d-97b6-8c573cdd9e82"", ""path"": ""<Mouse>/position"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Point""},
                {""id"": ""591ba76b-da57-5f76-bc1a-d15c578ceca8"", ""path"": ""<Touchscreen>/position"", ""groups"": ""Touch"", ""action"": ""Point""},
                {""id"": ""91f84d14-f65e-5853-a896-219fd2fe6693"", ""path"": ""<Mouse>/leftButton"", ""groups"": ""Keyboard&Mouse"", ""action"": ""Click""},
                {""id"": ""4fb347c5-6760-5520-9959-3f1032ce8be2"", ""path"": ""<Touchscreen>/press"", ""groups"": ""Touch"", ""action"": ""Click""},
                {""id"": ""71549b19-5ce3-506f-a13a-e8e6b5f91c4c"", ""path"": ""<Mouse>/scroll"", ""groups"": ""Keyboard&Mouse"", ""action"": ""ScrollWheel""},
                {""id"": ""c9c51c04-182d-5e73-bc0f-665a8e409e88"", ""path"": ""<Mouse>/middleButton"", ""groups"": ""Keyboard&Mouse"", ""action"": ""MiddleClick""},
                {""id"": ""b65aa3de-6705-5795-b13e-6c9cc1d764de"", ""path"": ""<Mouse>/rightButton"", ""groups"": ""Keyboard&Mouse"", ""action"": ""RightClick""},
                {""id"": ""b6557529-0aaf-5723-8541-341f623a67af"", ""path"": ""<XRController>/devicePosition"", ""groups"": ""XR"", ""action"": ""TrackedDevicePosition""},
                {""id"": ""dad88af2-f2a3-5a92-b76b-d7802634f15e"", ""path"": ""<XRController>/deviceRotation"", ""groups"": ""XR"", ""action"": ""TrackedDeviceOrientation""},
                {""id"": ""2e8367e7-0422-54f0-8d5d-7ad2f2dbe79e"", ""path"": ""<Mouse>/leftButton"", ""groups"": ""Keyboard&Mouse"", ""action"": ""ItemClick""},
                {""id"": ""4f6aad8f-5177-5357-a68f-a3dadb7c48d7"", ""path"": ""<Touchscreen>/press"", ""groups"": ""Touch"", ""action"": ""ItemClick""}
            ]
        }
    ],
    ""controlSchemes"": [
        {""name"": ""Keyboard&Mouse"", ""bindingGroup"": ""Keyboard&Mouse"", ""devices"": [{""devicePath"": ""<Keyboard>"", ""isOptional"": false, ""isOR"": false}, {""devicePath"": ""<Mouse>"", ""isOptional"": false, ""isOR"": false}]},
        {""name"": ""Touch"", ""bindingGroup"": ""Touch"", ""devices"": [{""devicePath"": ""<Touchscreen>"", ""isOptional"": false, ""isOR"": false}]},
        {""name"": ""XR"", ""bindingGroup"": ""XR"", ""devices"": [{""devicePath"": ""<XRController>"", ""isOptional"": false, ""isOR"": false}]}
    ]
}");
        // Daifu
        m_Daifu = asset.FindActionMap("Daifu", throwIfNotFound: true);
        // Each cached action belongs to the Daifu map and lives as long as the asset does. The
        // DaifuActions properties read these fields, so no name search happens after construction.
        m_Daifu_Horizontal = m_Daifu.FindAction("Horizontal", throwIfNotFound: true);
        m_Daifu_MousePos = m_Daifu.FindAction("MousePos", throwIfNotFound: true);
        m_Daifu_Fire = m_Daifu.FindAction("Fire", throwIfNotFound: true);
        m_Daifu_Melee = m_Daifu.FindAction("Melee", throwIfNotFound: true);
        m_Daifu_Rush = m_Daifu.FindAction("Rush", throwIfNotFound: true);
        m_Daifu_Jump = m_Daifu.FindAction("Jump", throwIfNotFound: true);
        m_Daifu_Reload = m_Daifu.FindAction("Reload", throwIfNotFound: true);
        m_Daifu_Bag = m_Daifu.FindAction("Bag", throwIfNotFound: true);
        m_Daifu_Pick = m_Daifu.FindAction("Pick", throwIfNotFound: true);
        // ScreenPress is the only Daifu action bound to a touchscreen; every other Daifu binding
        // is in the Keyboard&Mouse group.
        m_Daifu_ScreenPress = m_Daifu.FindAction("ScreenPress", throwIfNotFound: true);
        // ExChangeWeapon is fed by two composites, so both the number keys and Q drive the same
        // action.
        m_Daifu_ExChangeWeapon = m_Daifu.FindAction("ExChangeWeapon", throwIfNotFound: true);
        m_Daifu_UseFlower = m_Daifu.FindAction("UseFlower", throwIfNotFound: true);
        // UI
        m_UI = asset.FindActionMap("UI", throwIfNotFound: true);
        // The UI lookups follow the same pattern. No action name appears in both maps, so a bare
        // name passed to the asset-wide FindAction resolves to a single action.
        m_UI_Navigate = m_UI.FindAction("Navigate", throwIfNotFound: true);
        m_UI_Submit = m_UI.FindAction("Submit", throwIfNotFound: true);
        m_UI_Cancel = m_UI.FindAction("Cancel", throwIfNotFound: true);
        m_UI_Point = m_UI.FindAction("Point", throwIfNotFound: true);
        // Click and ItemClick share the same two bindings, the left mouse button and the touch
        // press. Click is PassThrough while ItemClick is a Button, so they report their phases
        // differently for the same press.
        m_UI_Click = m_UI.FindAction("Click", throwIfNotFound: true);
        m_UI_ScrollWheel = m_UI.FindAction("ScrollWheel", throwIfNotFound: true);
        m_UI_MiddleClick = m_UI.FindAction("MiddleClick", throwIfNotFound: true);
        m_UI_RightClick = m_UI.FindAction("RightClick", throwIfNotFound: true);
        m_UI_TrackedDevicePosition = m_UI.FindAction("TrackedDevicePosition", throwIfNotFound: true);
        m_UI_TrackedDeviceOrientation = m_UI.FindAction("TrackedDeviceOrientation", throwIfNotFound: true);
        // With Daifu and UI both enabled, one left mouse press reaches Fire, Click and ItemClick.
        // With Daifu disabled, only the two UI actions still react.
        m_UI_ItemClick = m_UI.FindAction("ItemClick", throwIfNotFound: true);
    }

    /// <summary>
    /// Object.Destroy removes the asset at the end of the current frame rather than at once. The
    /// cached maps and actions are part of that asset, so they go with it.
    /// </summary>
    public void Dispose()
    {
        UnityEngine.Object.Destroy(asset);
    }

    /// <summary>
    /// Forwards to the asset. A mask such as InputBinding.MaskByGroup("Touch") leaves only
    /// Touch-group bindings active: ScreenPress, the touch Point, and the touch bindings of Click
    /// and ItemClick. Null removes the filter.
    /// </summary>
    public InputBinding? bindingMask
    {
        get => asset.bindingMask;
        set => asset.bindingMask = value;
    }

    /// <summary>
    /// Limits which devices the asset's bindings may resolve to. Null lets them use any device the
    /// Input System has.
    /// </summary>
    public ReadOnlyArray<InputDevice>? devices
    {
        get => asset.devices;
        set => asset.devices = value;
    }

    /// <summary>
    /// Three schemes come from the JSON. Keyboard&amp;Mouse requires both a keyboard and a mouse,
    /// Touch requires a touchscreen, and XR requires an XR controller; none of these devices is
    /// marked optional.
    /// </summary>
    public ReadOnlyArray<InputControlScheme> controlSchemes => asset.controlSchemes;

    /// <summary>
    /// True only for an action that belongs to this asset. An action from another asset with the
    /// same name is not counted.
    /// </summary>
    public bool Contains(InputAction action)
    {
        return asset.Contains(action);
    }

    /// <summary>
    /// Walks the actions of both maps: 12 in Daifu and 11 in UI, 23 in all.
    /// </summary>
    public IEnumerator<InputAction> GetEnumerator()
    {
        return asset.GetEnumerator();
    }

    /// <summary>
    /// The non-generic form routes to the generic one, so foreach over either interface yields the
    /// same sequence.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Enables every map in the asset, Daifu and UI together. Daifu.Enable() or UI.Enable() turns
    /// on a single map instead.
    /// </summary>
    public void Enable()
    {
        asset.Enable();
    }

    /// <summary>
    /// Disables both maps. An action that is in progress at that moment is canceled, so its handler
    /// sees the canceled phase.
    /// </summary>
    public void Disable()
    {
        asset.Disable();
    }

    /// <summary>
    /// Covers both maps and includes composite entries such as WASD as well as their part bindings,
    /// not only direct device bindings.
    /// </summary>
    public IEnumerable<InputBinding> bindings => asset.bindings;

    /// <summary>
    /// Searches both maps. With throwIfNotFound left false, a name or id that matches nothing
    /// returns null rather than throwing.
    /// </summary>
    public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
    {
        return asset.FindAction(actionNameOrId, throwIfNotFound);
    }

    /// <summary>
    /// Returns the index of the first binding in the asset that matches the mask and sets action to
    /// its owner. Returns -1 when nothing matches.
    /// </summary>
    public int FindBinding(InputBinding bindingMask, out InputAction action)
    {
        return asset.FindBinding(bindingMask, out action);
    }

    // Daifu
    private readonly InputActionMap m_Daifu;
    /// <summary>
    /// Receivers currently subscribed to Daifu events. The list lives on this object rather than on
    /// the struct, so every DaifuActions copy sees and changes the same list. It blocks duplicate
    /// adds and tells SetCallbacks what to unsubscribe.
    /// </summary>
    private List<IDaifuActions> m_DaifuActionsCallbackInterfaces = new List<IDaifuActions>();
    /// <summary>
    /// Fed by two composites, WASD and Arrows. Under the 2DVector composite's default mode, W alone
    /// gives (0, 1) and W with D gives about (0.71, 0.71). When both composites are active, this
    /// Value action follows the one with the larger magnitude rather than adding them.
    /// </summary>
    private readonly InputAction m_Daifu_Horizontal;
    /// <summary>
    /// Reads the mouse position in screen pixels and reports performed on each movement.
    /// </summary>
    private readonly InputAction m_Daifu_MousePos;
    private readonly InputAction m_Daifu_Fire;
    private readonly InputAction m_Daifu_Melee;
    /// <summary>
    /// Rush is a Button bound to Shift, so a press reports started and performed and the release
    /// reports canceled. Holding and pressing are told apart by those phases.
    /// </summary>
    private readonly InputAction m_Daifu_Rush;
    private readonly InputAction m_Daifu_Jump;
    private readonly InputAction m_Daifu_Reload;
    private readonly InputAction m_Daifu_Bag;
    private readonly InputAction m_Daifu_Pick;
    private readonly InputAction m_Daifu_ScreenPress;
    /// <summary>
    /// The NumberKeys composite maps 1, 2, 3 and 4 to x = -1, x = +1, y = -1 and y = +1.
    /// QuickSwitch binds only its right part, so Q gives (1, 0), the same value as key 2.
    /// </summary>
    private readonly InputAction m_Daifu_ExChangeWeapon;
    private readonly InputAction m_Daifu_UseFlower;

    /// <summary>
    /// Holds nothing but a reference back to the wrapper. Building one on every access to Daifu is
    /// cheap, and any copy reads the same fields and callback list.
    /// </summary>
    public struct DaifuActions
    {
        private @PlayerInputActions m_Wrapper;

        public DaifuActions(@PlayerInputActions wrapper)
        {
            m_Wrapper = wrapper;
        }

        /// <summary>
        /// The properties hand out the cached actions, so subscribing here changes the same
        /// InputAction objects the asset enumerates.
        /// </summary>
        public InputAction @Horizontal => m_Wrapper.m_Daifu_Horizontal;
        public InputAction @MousePos => m_Wrapper.m_Daifu_MousePos;
        public InputAction @Fire => m_Wrapper.m_Daifu_Fire;
        public InputAction @Melee => m_Wrapper.m_Daifu_Melee;
        public InputAction @Rush => m_Wrapper.m_Daifu_Rush;
        public InputAction @Jump => m_Wrapper.m_Daifu_Jump;
        public InputAction @Reload => m_Wrapper.m_Daifu_Reload;
        public InputAction @Bag => m_Wrapper.m_Daifu_Bag;
        public InputAction @Pick => m_Wrapper.m_Daifu_Pick;
        public InputAction @ScreenPress => m_Wrapper.m_Daifu_ScreenPress;
        public InputAction @ExChangeWeapon => m_Wrapper.m_Daifu_ExChangeWeapon;
        public InputAction @UseFlower => m_Wrapper.m_Daifu_UseFlower;

        /// <summary>
        /// Returns the Daifu map itself. Enable, Disable, enabled and the implicit conversion all
        /// go through it.
        /// </summary>
        public InputActionMap Get()
        {
            return m_Wrapper.m_Daifu;
        }

        /// <summary>
        /// Enables only the Daifu map; the UI map keeps whatever state it had.
        /// </summary>
        public void Enable()
        {
            Get().Enable();
        }

        public void Disable()
        {
            Get().Disable();
        }

        /// <summary>
        /// Reports the map's own enabled flag, which can differ from the UI map's.
        /// </summary>
        public bool enabled => Get().enabled;

        /// <summary>
        /// Lets a DaifuActions value be passed wherever an InputActionMap is expected.
        /// </summary>
        public static implicit operator InputActionMap(DaifuActions set)
        {
            return set.Get();
        }

        /// <summary>
        /// Wires one receiver's methods to every Daifu action. A null or already registered
        /// receiver is ignored, so a receiver is never subscribed twice.
        /// </summary>
        public void AddCallbacks(IDaifuActions instance)
        {
            if (instance == null || m_Wrapper.m_DaifuActionsCallbackInterfaces.Contains(instance))
                return;
            // The list entry and the event subscriptions are made together, which lets
            // RemoveCallbacks and SetCallbacks undo exactly these subscriptions.
            m_Wrapper.m_DaifuActionsCallbackInterfaces.Add(instance);
            // Each method is attached to all three phases. For Fire, a press calls OnFire with
            // started and then performed, and the release calls it with canceled, so a handler
            // reacts once per press only by checking context.performed or context.phase.
            @Horizontal.started += instance.OnHorizontal;
            @Horizontal.performed += instance.OnHorizontal;
            @Horizontal.canceled += instance.OnHorizontal;
            // A moving mouse calls OnMousePos with performed on each change of position.
            @MousePos.started += instance.OnMousePos;
            @MousePos.performed += instance.OnMousePos;
            @MousePos.canceled += instance.OnMousePos;
            @Fire.started += instance.OnFire;
            @Fire.performed += instance.OnFire;
            @Fire.canceled += instance.OnFire;
            @Melee.started += instance.OnMelee;
            @Melee.performed += instance.OnMelee;
            @Melee.canceled += instance.OnMelee;
            @Rush.started += instance.OnRush;
            @Rush.performed += instance.OnRush;
            @Rush.canceled += instance.OnRush;
            @Jump.started += instance.OnJump;
            @Jump.performed += instance.OnJump;
            @Jump.canceled += instance.OnJump;
            @Reload.started += instance.OnReload;
            @Reload.performed += instance.OnReload;
            @Reload.canceled += instance.OnReload;
            @Bag.started += instance.OnBag;
            @Bag.performed += instance.OnBag;
            @Bag.canceled += instance.OnBag;
            @Pick.started += instance.OnPick;
            @Pick.performed += instance.OnPick;
            @Pick.canceled += instance.OnPick;
            @ScreenPress.started += instance.OnScreenPress;
            @ScreenPress.performed += instance.OnScreenPress;
            @ScreenPress.canceled += instance.OnScreenPress;
            // For ExChangeWeapon, pressing 1 calls OnExChangeWeapon with a value of (-1, 0).
            // Releasing the key brings the value back to (0, 0) and the handler sees canceled.
            @ExChangeWeapon.started += instance.OnExChangeWeapon;
            @ExChangeWeapon.performed += instance.OnExChangeWeapon;
            @ExChangeWeapon.canceled += instance.OnExChangeWeapon;
            @UseFlower.started += instance.OnUseFlower;
            @UseFlower.performed += instance.OnUseFlower;
            @UseFlower.canceled += instance.OnUseFlower;
        }

        /// <summary>
        /// Removes the event subscriptions only and leaves the list alone; RemoveCallbacks and
        /// SetCallbacks update the list themselves.
        /// </summary>
        private void UnregisterCallbacks(IDaifuActions instance)
        {
            @Horizontal.started -= instance.OnHorizontal;
            @Horizontal.performed -= instance.OnHorizontal;
            @Horizontal.canceled -= instance.OnHorizontal;
            @MousePos.started -= instance.OnMousePos;
            @MousePos.performed -= instance.OnMousePos;
            @MousePos.canceled -= instance.OnMousePos;
            @Fire.started -= instance.OnFire;
            @Fire.performed -= instance.OnFire;
            @Fire.canceled -= instance.OnFire;
            @Melee.started -= instance.OnMelee;
            @Melee.performed -= instance.OnMelee;
            @Melee.canceled -= instance.OnMelee;
            @Rush.started -= instance.OnRush;
            @Rush.performed -= instance.OnRush;
            @Rush.canceled -= instance.OnRush;
            @Jump.started -= instance.OnJump;
            @Jump.performed -= instance.OnJump;
            @Jump.canceled -= instance.OnJump;
            @Reload.started -= instance.OnReload;
            @Reload.performed -= instance.OnReload;
            @Reload.canceled -= instance.OnReload;
            @Bag.started -= instance.OnBag;
            @Bag.performed -= instance.OnBag;
            @Bag.canceled -= instance.OnBag;
            @Pick.started -= instance.OnPick;
            @Pick.performed -= instance.OnPick;
            @Pick.canceled -= instance.OnPick;
            @ScreenPress.started -= instance.OnScreenPress;
            @ScreenPress.performed -= instance.OnScreenPress;
            @ScreenPress.canceled -= instance.OnScreenPress;
            @ExChangeWeapon.started -= instance.OnExChangeWeapon;
            @ExChangeWeapon.performed -= instance.OnExChangeWeapon;
            @ExChangeWeapon.canceled -= instance.OnExChangeWeapon;
            @UseFlower.started -= instance.OnUseFlower;
            @UseFlower.performed -= instance.OnUseFlower;
            @UseFlower.canceled -= instance.OnUseFlower;
        }

        /// <summary>
        /// Unsubscribes only when the receiver was in the list. Calling this twice, or for a
        /// receiver never added, does nothing.
        /// </summary>
        public void RemoveCallbacks(IDaifuActions instance)
        {
            if (m_Wrapper.m_DaifuActionsCallbackInterfaces.Remove(instance))
                UnregisterCallbacks(instance);
        }

        /// <summary>
        /// Replaces every registered receiver with this one. Passing null leaves the Daifu map with
        /// no receivers, because AddCallbacks ignores null.
        /// </summary>
        public void SetCallbacks(IDaifuActions instance)
        {
            // Unsubscribing happens during the loop and clearing happens after it; removing items
            // from the list inside this foreach would throw InvalidOperationException.
            foreach (var item in m_Wrapper.m_DaifuActionsCallbackInterfaces)
                UnregisterCallbacks(item);
            m_Wrapper.m_DaifuActionsCallbackInterfaces.Clear();
            AddCallbacks(instance);
        }
    }

    /// <summary>
    /// Returns a new struct on each access. Because the struct only points back here, the lack of
    /// caching costs nothing and keeps no separate state.
    /// </summary>
    public DaifuActions @Daifu => new DaifuActions(this);

    // UI
    private readonly InputActionMap m_UI;
    /// <summary>
    /// Holds the UI receivers and plays the same role for UIActions that the Daifu list plays for
    /// DaifuActions.
    /// </summary>
    private List<IUIActions> m_UIActionsCallbackInterfaces = new List<IUIActions>();
    /// <summary>
    /// Navigate takes both WASD and the arrow keys through two composites, the same keys that drive
    /// Horizontal in Daifu. With both maps enabled, one key press moves both actions.
    /// </summary>
    private readonly InputAction m_UI_Navigate;
    private readonly InputAction m_UI_Submit;
    /// <summary>
    /// Cancel is bound only to Escape in the Keyboard&amp;Mouse group.
    /// </summary>
    private readonly InputAction m_UI_Cancel;
    /// <summary>
    /// Takes both the mouse position and the touch position. As a PassThrough action, it reports
    /// each change from either control as performed without picking one control.
    /// </summary>
    private readonly InputAction m_UI_Point;
    private readonly InputAction m_UI_Click;
    private readonly InputAction m_UI_ScrollWheel;
    private readonly InputAction m_UI_MiddleClick;
    /// <summary>
    /// Shares the right mouse button with Melee in Daifu.
    /// </summary>
    private readonly InputAction m_UI_RightClick;
    /// <summary>
    /// The two tracked-device actions bind only in the XR group and are idle unless an XR
    /// controller is present.
    /// </summary>
    private readonly InputAction m_UI_TrackedDevicePosition;
    private readonly InputAction m_UI_TrackedDeviceOrientation;
    private readonly InputAction m_UI_ItemClick;

    /// <summary>
    /// Mirrors DaifuActions for the UI map: a reference back to the wrapper, cached actions, map
    /// control, and callback bookkeeping in the wrapper's UI list.
    /// </summary>
    public struct UIActions
    {
        private @PlayerInputActions m_Wrapper;

        public UIActions(@PlayerInputActions wrapper)
        {
            m_Wrapper = wrapper;
        }

        public InputAction @Navigate => m_Wrapper.m_UI_Navigate;
        public InputAction @Submit => m_Wrapper.m_UI_Submit;
        public InputAction @Cancel => m_Wrapper.m_UI_Cancel;
        public InputAction @Point => m_Wrapper.m_UI_Point;
        public InputAction @Click => m_Wrapper.m_UI_Click;
        public InputAction @ScrollWheel => m_Wrapper.m_UI_ScrollWheel;
        public InputAction @MiddleClick => m_Wrapper.m_UI_MiddleClick;
        public InputAction @RightClick => m_Wrapper.m_UI_RightClick;
        public InputAction @TrackedDevicePosition => m_Wrapper.m_UI_TrackedDevicePosition;
        public InputAction @TrackedDeviceOrientation => m_Wrapper.m_UI_TrackedDeviceOrientation;
        public InputAction @ItemClick => m_Wrapper.m_UI_ItemClick;

        /// <summary>
        /// Returns the UI map. Enabling it alone leaves the Daifu map untouched, so UI input can
        /// stay live while gameplay input is off.
        /// </summary>
        public InputActionMap Get()
        {
            return m_Wrapper.m_UI;
        }

        public void Enable()
        {
            Get().Enable();
        }

        public void Disable()
        {
            Get().Disable();
        }

        public bool enabled => Get().enabled;

        public static implicit operator InputActionMap(UIActions set)
        {
            return set.Get();
        }

        /// <summary>
        /// Ignores null and duplicate receivers, then records the receiver and attaches its methods
        /// to all three phases of every UI action.
        /// </summary>
        public void AddCallbacks(IUIActions instance)
        {
            if (instance == null || m_Wrapper.m_UIActionsCallbackInterfaces.Contains(instance))
                return;
            m_Wrapper.m_UIActionsCallbackInterfaces.Add(instance);
            // The PassThrough actions (Navigate, Point, Click, ScrollWheel, MiddleClick,
            // RightClick and the tracked-device pair) mostly call their handlers with performed,
            // so handlers that wait only for started may never run.
            @Navigate.started += instance.OnNavigate;
            @Navigate.performed += instance.OnNavigate;
            @Navigate.canceled += instance.OnNavigate;
            @Submit.started += instance.OnSubmit;
            @Submit.performed += instance.OnSubmit;
            @Submit.canceled += instance.OnSubmit;
            @Cancel.started += instance.OnCancel;
            @Cancel.performed += instance.OnCancel;
            @Cancel.canceled += instance.OnCancel;
            @Point.started += instance.OnPoint;
            @Point.performed += instance.OnPoint;
            @Point.canceled += instance.OnPoint;
            @Click.started += instance.OnClick;
            @Click.performed += instance.OnClick;
            @Click.canceled += instance.OnClick;
            @ScrollWheel.started += instance.OnScrollWheel;
            @ScrollWheel.performed += instance.OnScrollWheel;
            @ScrollWheel.canceled += instance.OnScrollWheel;
            @MiddleClick.started += instance.OnMiddleClick;
            @MiddleClick.performed += instance.OnMiddleClick;
            @MiddleClick.canceled += instance.OnMiddleClick;
            @RightClick.started += instance.OnRightClick;
            @RightClick.performed += instance.OnRightClick;
            @RightClick.canceled += instance.OnRightClick;
            @TrackedDevicePosition.started += instance.OnTrackedDevicePosition;
            @TrackedDevicePosition.performed += instance.OnTrackedDevicePosition;
            @TrackedDevicePosition.canceled += instance.OnTrackedDevicePosition;
            @TrackedDeviceOrientation.started += instance.OnTrackedDeviceOrientation;
            @TrackedDeviceOrientation.performed += instance.OnTrackedDeviceOrientation;
            @TrackedDeviceOrientation.canceled += instance.OnTrackedDeviceOrientation;
            // ItemClick is a Button, so a left press or touch press gives started and performed,
            // and the release gives canceled. A drag can be tracked between those two calls.
            @ItemClick.started += instance.OnItemClick;
            @ItemClick.performed += instance.OnItemClick;
            @ItemClick.canceled += instance.OnItemClick;
        }

        /// <summary>
        /// Mirrors the Daifu version: it only detaches events, and the list is handled by the
        /// callers.
        /// </summary>
        private void UnregisterCallbacks(IUIActions instance)
        {
            @Navigate.started -= instance.OnNavigate;
            @Navigate.performed -= instance.OnNavigate;
            @Navigate.canceled -= instance.OnNavigate;
            @Submit.started -= instance.OnSubmit;
            @Submit.performed -= instance.OnSubmit;
            @Submit.canceled -= instance.OnSubmit;
            @Cancel.started -= instance.OnCancel;
            @Cancel.performed -= instance.OnCancel;
            @Cancel.canceled -= instance.OnCancel;
            @Point.started -= instance.OnPoint;
            @Point.performed -= instance.OnPoint;
            @Point.canceled -= instance.OnPoint;
            @Click.started -= instance.OnClick;
            @Click.performed -= instance.OnClick;
            @Click.canceled -= instance.OnClick;
            @ScrollWheel.started -= instance.OnScrollWheel;
            @ScrollWheel.performed -= instance.OnScrollWheel;
            @ScrollWheel.canceled -= instance.OnScrollWheel;
            @MiddleClick.started -= instance.OnMiddleClick;
            @MiddleClick.performed -= instance.OnMiddleClick;
            @MiddleClick.canceled -= instance.OnMiddleClick;
            @RightClick.started -= instance.OnRightClick;
            @RightClick.performed -= instance.OnRightClick;
            @RightClick.canceled -= instance.OnRightClick;
            @TrackedDevicePosition.started -= instance.OnTrackedDevicePosition;
            @TrackedDevicePosition.performed -= instance.OnTrackedDevicePosition;
            @TrackedDevicePosition.canceled -= instance.OnTrackedDevicePosition;
            @TrackedDeviceOrientation.started -= instance.OnTrackedDeviceOrientation;
            @TrackedDeviceOrientation.performed -= instance.OnTrackedDeviceOrientation;
            @TrackedDeviceOrientation.canceled -= instance.OnTrackedDeviceOrientation;
            @ItemClick.started -= instance.OnItemClick;
            @ItemClick.performed -= instance.OnItemClick;
            @ItemClick.canceled -= instance.OnItemClick;
        }

        /// <summary>
        /// Unsubscribes only when the receiver was in the list, keeping list and subscriptions in
        /// step.
        /// </summary>
        public void RemoveCallbacks(IUIActions instance)
        {
            if (m_Wrapper.m_UIActionsCallbackInterfaces.Remove(instance))
                UnregisterCallbacks(instance);
        }

        /// <summary>
        /// Clears every UI receiver and then adds this one; null leaves none.
        /// </summary>
        public void SetCallbacks(IUIActions instance)
        {
            // Unsubscribe first and clear afterwards, because changing the list inside this
            // foreach would throw.
            foreach (var item in m_Wrapper.m_UIActionsCallbackInterfaces)
                UnregisterCallbacks(item);
            m_Wrapper.m_UIActionsCallbackInterfaces.Clear();
            AddCallbacks(instance);
        }
    }

    /// <summary>
    /// Returns a new struct on each access; all copies share the wrapper's UI fields and list.
    /// </summary>
    public UIActions @UI => new UIActions(this);

    /// <summary>
    /// A receiver implements every method, even for actions it ignores. Each method is called for
    /// started, performed and canceled alike, so the phase in the context is what tells them apart.
    /// </summary>
    public interface IDaifuActions
    {
        void OnHorizontal(InputAction.CallbackContext context);
        void OnMousePos(InputAction.CallbackContext context);
        void OnFire(InputAction.CallbackContext context);
        void OnMelee(InputAction.CallbackContext context);
        void OnRush(InputAction.CallbackContext context);
        void OnJump(InputAction.CallbackContext context);
        void OnReload(InputAction.CallbackContext context);
        void OnBag(InputAction.CallbackContext context);
        void OnPick(InputAction.CallbackContext context);
        void OnScreenPress(InputAction.CallbackContext context);
        void OnExChangeWeapon(InputAction.CallbackContext context);
        void OnUseFlower(InputAction.CallbackContext context);
    }

    /// <summary>
    /// The UI counterpart of IDaifuActions. Each method receives every phase its action reports,
    /// and for PassThrough actions that is mostly performed.
    /// </summary>
    public interface IUIActions
    {
        void OnNavigate(InputAction.CallbackContext context);
        void OnSubmit(InputAction.CallbackContext context);
        void OnCancel(InputAction.CallbackContext context);
        void OnPoint(InputAction.CallbackContext context);
        void OnClick(InputAction.CallbackContext context);
        void OnScrollWheel(InputAction.CallbackContext context);
        void OnMiddleClick(InputAction.CallbackContext context);
        void OnRightClick(InputAction.CallbackContext context);
        void OnTrackedDevicePosition(InputAction.CallbackContext context);
        void OnTrackedDeviceOrientation(InputAction.CallbackContext context);
        void OnItemClick(InputAction.CallbackContext context);
    }
}
