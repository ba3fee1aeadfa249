// MultiTouches: the C# class of the MultiTouches.inputactions asset, in the form the Input System's
// "Generate C# Class" option writes it. One map, "touches": Finger_N is the press of touch N-1 on the
// touchscreen and Finger_pos_N its position, for the nine fingers MultiTouch follows.

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

public partial class @MultiTouches : IInputActionCollection2, IDisposable
{
    /// <summary>
    /// Every property and method of the wrapper forwards to this asset, built in the constructor
    /// from the embedded JSON; Dispose destroys it.
    /// </summary>
    public InputActionAsset asset { get; }

    /// <summary>
    /// Each construction parses the JSON into a fresh asset, so two MultiTouches objects hold
    /// separate actions, bindings, enabled state and callback lists. A callback registered on one
    /// never fires for the other. Nothing here enables the actions, so they stay silent until
    /// Enable is called on the wrapper, the asset or the touches map.
    /// </summary>
    public @MultiTouches()
    {
        // The JSON defines one map with eighteen actions and eighteen bindings. Finger_N is a
        // Button bound to <Touchscreen>/touch(N-1)/press, so Finger_3 follows touch2. Finger_pos_N
        // is a Vector2 Value bound to that touch's position, with initialStateCheck so it reports
        // the current value as soon as it is enabled. Every binding is in the Touch group, which
        // the only control scheme ties to a required Touchscreen.
        asset = InputActionAsset.FromJson(@"{
    ""name"": ""MultiTouches"",
    ""maps"": [
        {
            ""name"": ""touches"",
            ""id"": ""2cf036b5-7567-500d-80be-8742f8b2be27"",
            ""actions"": [
                {""name"": ""Finger_1"", ""type"": ""Button"", ""id"": ""045b4041-f4de-5eaa-93f5-ea58d6d6499a"", ""expectedControlType"": ""Button""},
                {""name"": ""Finger_2"", ""type"": ""Button"", ""id"": ""18eb5c49-16e1-5fb6-86da-562febc12249"", ""expectedControlType"": ""Button""},
                {""name"": ""Finger_3"", ""type"": ""Button"", ""id"": ""1d4af987-2ccd-53e5-9cdd-4f2ab936c416"", ""expectedControlType"": ""Button""},
                {""name"": ""Finger_4"", ""type"": ""Button"", ""id"": ""3d3728ea-096c-5a74-9de5-42e5ea3863c6"", ""expectedControlType"": ""Button""},
                {""name"": ""Finger_5"", ""type"": ""Button"", ""id"": ""76737bcd-ab56-5cd1-ba68-6db4c6e93baa"", ""expectedControlType"": ""Button""},
                {""name"": ""Finger_6"", ""type"": ""Button"", ""id"": ""78f5c043-7fed-5da5-8f3e-af0cd785a56f"", ""expectedControlType"": ""Button""},
                {""name"": ""Finger_7"", ""type"": ""Button"", ""id"": ""d0cff9b4-ad47-543a-9407-f56ace9dd2e6"", ""expectedControlType"": ""Button""},
                {""name"": ""Finger_8"", ""type"": ""Button"", ""id"": ""bb3b2f2c-7992-54a3-99dc-ef6ea4de41cb"", ""expectedControlType"": ""Button""},
                {""name"": ""Finger_9"", ""type"": ""Button"", ""id"": ""b3252cd9-0fb2-5b1b-9a95-8de9db0b8719"", ""expectedControlType"": ""Button""},
                {""name"": ""Finger_pos_1"", ""type"": ""Value"", ""id"": ""f51b4e76-f552-5c5a-bf7e-fccce1d0b1fb"", ""expectedControlType"": ""Vector2"", ""initialStateCheck"": true},
                {""name"": ""Finger_pos_2"", ""type"": ""Value"", ""id"": ""2f349340-f0a6-5889-b09a-301e68207044"", ""expectedControlType"": ""Vector2"", ""initialStateCheck"": true},
                {""name"": ""Finger_pos_3"", ""type"": ""Value"", ""id"": ""59da2af0-d035-5940-985e-7422a674d9ef"", ""expectedControlType"": ""Vector2"", ""initialStateCheck"": true},
                {""name"": ""Finger_pos_4"", ""type"": ""Value"", ""id"": ""1e22ff28-ed84-579f-a762-4e583ac110bf"", ""expectedControlType"": ""Vector2"", ""initialStateCheck"": true},
                {""name"": ""Finger_pos_5"", ""type"": ""Value"", ""id"": ""aa0af518-f5a2-5172-bd81-2c85482720ab"", ""expectedControlType"": ""Vector2"", ""initialStateCheck"": true},
                {""name"": ""Finger_pos_6"", ""type"": ""Value"", ""id"": ""f76f41da-b956-5856-8712-e83d5f41d2c8"", ""expectedControlType"": ""Vector2"", ""initialStateCheck"": true},
                {""name"": ""Finger_pos_7"", ""type"": ""Value"", ""id"": ""8572a913-eb53-5927-913c-600bafc669b3"", ""expectedControlType"": ""Vector2"", ""initialStateCheck"": true},
                {""name"": ""Finger_pos_8"", ""type"": ""Value"", ""id"": ""c4cf4632-9d27-59d9-89ab-ddf7213d0891"", ""expectedControlType"": ""Vector2"", ""initialStateCheck"": true},
                {""name"": ""Finger_pos_9"", ""type"": ""Value"", ""id"": ""2000c061-20a5-5b14-84c0-8751ba94fd23"", ""expectedControlType"": ""Vector2"", ""initialStateCheck"": true}
            ],
            ""bindings"": [
                {""id"": ""74a9ca83-8568-57ed-bd7d-81045728719c"", ""path"": ""<Touchscreen>/touch0/press"", ""groups"": ""Touch"", ""action"": ""Finger_1""},
                {""id"": ""6b416ad3-0ee7-5b74-b4ee-47a0c4b3ac14"", ""path"": ""<Touchscreen>/touch1/press"", ""groups"": ""Touch"", ""action"": ""Finger_2""},
                {""id"": ""e85c7a12-a0c7-52c7-8960-6b0595ca64f5"", ""path"": ""<Touchscreen>/touch2/press"", ""groups"": ""Touch"", ""action"": ""Finger_3""},
                {""id"": ""adb6efc5-4c9b-5558-9392-a81456111ffa"", ""path"": ""<Touchscreen>/touch3/press"", ""groups"": ""Touch"", ""action"": ""Finger_4""},
                {""id"": ""ff8f999e-d053-550f-824e-6e7a69cf9f24"", ""path"": ""<Touchscreen>/touch4/press"", ""groups"": ""Touch"", ""action"": ""Finger_5""},
                {""id"": ""bd5bb0e2-d22c-5a68-b8a2-5eea9cd7b385"", ""path"": ""<Touchscreen>/touch5/press"", ""groups"": ""Touch"", ""action"": ""Finger_6""},
                {""id"": ""c6071550-9280-5836-9691-f6af5a2b2d17"", ""path"": ""<Touchscreen>/touch6/press"", ""groups"": ""Touch"", ""action"": ""Finger_7""},
                {""id"": ""99b14020-5bbe-515d-822e-543297c4d1e3"", ""path"": ""<Touchscreen>/touch7/press"", ""groups"": ""Touch"", ""action"": ""Finger_8""},
                {""id"": ""f2d107f9-014b-5f3c-9108-b21042dff373"", ""path"": ""<Touchscreen>/touch8/press"", ""groups"": ""Touch"", ""action"": ""Finger_9""},
                {""id"": ""04a9f371-30e5-53d7-9802-525ef7a9ffeb"", ""path"": ""<Touchscreen>/touch0/position"", ""groups"": ""Touch"", ""action"": ""Finger_pos_1""},
                {""id"": ""499d632c-66aa-5760-b6d7-be2a594481b9"", ""path"": ""<Touchscreen>/touch1/position"", ""groups"": ""Touch"", ""action"": ""Finger_pos_2""},
                {""id"": ""87230cd0-db64-58ef-ab60-97058b46b616"", ""path"": ""<Touchscreen>/touch2/position"", ""groups"": ""Touch"", ""action"": ""Finger_pos_3""},
                {""id"": ""ee91c992-b6e5-5c09-89d0-eca7d196d728"", ""path"": ""<Touchscreen>/touch3/position"", ""groups"": ""Touch"", ""action"": ""Finger_pos_4""},
                {""id"": ""18d2e39b-2314-5145-b0d1-082787d8d599"", ""path"": ""<Touchscreen>/touch4/position"", ""groups"": ""Touch"", ""action"": ""Finger_pos_5""},
                {""id"": ""a2dbc0f5-83c2-50f9-9d9f-c7006ae88938"", ""path"": ""<Touchscreen>/touch5/position"", ""groups"": ""Touch"", ""action"": ""Finger_pos_6""},
                {""id"": ""5d5784d2-9884-58d8-909a-18ac8ce80d56"", ""path"": ""<Touchscreen>/touch6/position"", ""groups"": ""Touch"", ""action"": ""Finger_pos_7""},
                {""id"": ""1839f8ee-320e-5620-aa16-a8032610a3f2"", ""path"": ""<Touchscreen>/touch7/position"", ""groups"": ""Touch"", ""action"": ""Finger_pos_8""},
                {""id"": ""b6e4ce1e-ea8d-57ef-a35b-fc3ec3af8d10"", ""path"": ""<Touchscreen>/touch8/position"", ""groups"": ""Touch"", ""action"": ""Finger_pos_9""}
            ]
        }
    ],
    ""controlSchemes"": [
        {""name"": ""Touch"", ""bindingGroup"": ""Touch"", ""devices"": [{""devicePath"": ""<Touchscreen>"", ""isOptional"": false, ""isOR"": false}]}
    ]
}");
        // touches
        m_touches = asset.FindActionMap("touches", throwIfNotFound: true);
        // Each lookup uses the exact action name from the JSON with throwIfNotFound. Renaming an
        // action in the JSON without changing these strings makes the constructor throw instead of
        // leaving a null field.
        m_touches_Finger_1 = m_touches.FindAction("Finger_1", throwIfNotFound: true);
        m_touches_Finger_2 = m_touches.FindAction("Finger_2", throwIfNotFound: true);
        m_touches_Finger_3 = m_touches.FindAction("Finger_3", throwIfNotFound: true);
        m_touches_Finger_4 = m_touches.FindAction("Finger_4", throwIfNotFound: true);
        m_touches_Finger_5 = m_touches.FindAction("Finger_5", throwIfNotFound: true);
        m_touches_Finger_6 = m_touches.FindAction("Finger_6", throwIfNotFound: true);
        m_touches_Finger_7 = m_touches.FindAction("Finger_7", throwIfNotFound: true);
        m_touches_Finger_8 = m_touches.FindAction("Finger_8", throwIfNotFound: true);
        m_touches_Finger_9 = m_touches.FindAction("Finger_9", throwIfNotFound: true);
        // The position actions hold Vector2 values and are read with ReadValue<Vector2>(), not as
        // buttons.
        m_touches_Finger_pos_1 = m_touches.FindAction("Finger_pos_1", throwIfNotFound: true);
        m_touches_Finger_pos_2 = m_touches.FindAction("Finger_pos_2", throwIfNotFound: true);
        m_touches_Finger_pos_3 = m_touches.FindAction("Finger_pos_3", throwIfNotFound: true);
        m_touches_Finger_pos_4 = m_touches.FindAction("Finger_pos_4", throwIfNotFound: true);
        m_touches_Finger_pos_5 = m_touches.FindAction("Finger_pos_5", throwIfNotFound: true);
        m_touches_Finger_pos_6 = m_touches.FindAction("Finger_pos_6", throwIfNotFound: true);
        m_touches_Finger_pos_7 = m_touches.FindAction("Finger_pos_7", throwIfNotFound: true);
        m_touches_Finger_pos_8 = m_touches.FindAction("Finger_pos_8", throwIfNotFound: true);
        m_touches_Finger_pos_9 = m_touches.FindAction("Finger_pos_9", throwIfNotFound: true);
    }

    /// <summary>
    /// Object.Destroy takes effect at the end of the frame; the wrapper's actions belong to that
    /// asset and go with it. The callback list and the subscriptions made through AddCallbacks are
    /// left as they are.
    /// </summary>
    public void Dispose()
    {
        UnityEngine.Object.Destroy(asset);
    }

    /// <summary>
    /// Restricts which bindings are used. A mask with group Touch keeps all eighteen, since every
    /// binding is in that group, and null removes the restriction.
    /// </summary>
    public InputBinding? bindingMask
    {
        get => asset.bindingMask;
        set => asset.bindingMask = value;
    }

    /// <summary>
    /// Limits which devices the actions bind to; null allows any matching Touchscreen.
    /// </summary>
    public ReadOnlyArray<InputDevice>? devices
    {
        get => asset.devices;
        set => asset.devices = value;
    }

    /// <summary>
    /// Holds only the Touch scheme from the JSON.
    /// </summary>
    public ReadOnlyArray<InputControlScheme> controlSchemes => asset.controlSchemes;

    /// <summary>
    /// True only for actions of this wrapper's own asset; an action of the same name from another
    /// MultiTouches instance gives false.
    /// </summary>
    public bool Contains(InputAction action)
    {
        return asset.Contains(action);
    }

    /// <summary>
    /// Enumerates the asset's actions, which is what lets the wrapper be used in foreach.
    /// </summary>
    public IEnumerator<InputAction> GetEnumerator()
    {
        return asset.GetEnumerator();
    }

    /// <summary>
    /// The non-generic form required by IEnumerable forwards to the generic enumerator.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Enables every map in the asset, which here is only touches; until then no started, performed
    /// or canceled callback fires.
    /// </summary>
    public void Enable()
    {
        asset.Enable();
    }

    /// <summary>
    /// Disabling cancels actions that are in progress, so registered handlers can receive a
    /// canceled callback at this point.
    /// </summary>
    public void Disable()
    {
        asset.Disable();
    }

    /// <summary>
    /// All bindings of the asset, in the order the JSON lists them.
    /// </summary>
    public IEnumerable<InputBinding> bindings => asset.bindings;

    /// <summary>
    /// Accepts a plain name such as Finger_1, a map-qualified name such as touches/Finger_1, or an
    /// action id. With throwIfNotFound left false, an unknown name returns null.
    /// </summary>
    public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
    {
        return asset.FindAction(actionNameOrId, throwIfNotFound);
    }

    /// <summary>
    /// Returns the index of the first binding that matches the mask and outputs its action, or -1
    /// when none matches.
    /// </summary>
    public int FindBinding(InputBinding bindingMask, out InputAction action)
    {
        return asset.FindBinding(bindingMask, out action);
    }

    // touches
    private readonly InputActionMap m_touches;
    /// <summary>
    /// Records the objects subscribed through AddCallbacks, so duplicates can be skipped and later
    /// unsubscribed. Handlers added straight to the action events are not tracked here.
    /// </summary>
    private List<ITouchesActions> m_TouchesActionsCallbackInterfaces = new List<ITouchesActions>();
    /// <summary>
    /// Assigned once in the constructor; these are the Button actions for the presses of touch0 to
    /// touch8.
    /// </summary>
    private readonly InputAction m_touches_Finger_1;
    private readonly InputAction m_touches_Finger_2;
    private readonly InputAction m_touches_Finger_3;
    private readonly InputAction m_touches_Finger_4;
    private readonly InputAction m_touches_Finger_5;
    private readonly InputAction m_touches_Finger_6;
    private readonly InputAction m_touches_Finger_7;
    private readonly InputAction m_touches_Finger_8;
    private readonly InputAction m_touches_Finger_9;
    /// <summary>
    /// Vector2 position actions, in the same finger order as the Button actions above.
    /// </summary>
    private readonly InputAction m_touches_Finger_pos_1;
    private readonly InputAction m_touches_Finger_pos_2;
    private readonly InputAction m_touches_Finger_pos_3;
    private readonly InputAction m_touches_Finger_pos_4;
    private readonly InputAction m_touches_Finger_pos_5;
    private readonly InputAction m_touches_Finger_pos_6;
    private readonly InputAction m_touches_Finger_pos_7;
    private readonly InputAction m_touches_Finger_pos_8;
    private readonly InputAction m_touches_Finger_pos_9;

    public struct TouchesActions
    {
        private @MultiTouches m_Wrapper;

        public TouchesActions(@MultiTouches wrapper)
        {
            m_Wrapper = wrapper;
        }

        /// <summary>
        /// Each property returns the wrapper's field, so all copies of the struct hand out the same
        /// InputAction object.
        /// </summary>
        public InputAction @Finger_1 => m_Wrapper.m_touches_Finger_1;
        public InputAction @Finger_2 => m_Wrapper.m_touches_Finger_2;
        public InputAction @Finger_3 => m_Wrapper.m_touches_Finger_3;
        public InputAction @Finger_4 => m_Wrapper.m_touches_Finger_4;
        public InputAction @Finger_5 => m_Wrapper.m_touches_Finger_5;
        public InputAction @Finger_6 => m_Wrapper.m_touches_Finger_6;
        public InputAction @Finger_7 => m_Wrapper.m_touches_Finger_7;
        public InputAction @Finger_8 => m_Wrapper.m_touches_Finger_8;
        public InputAction @Finger_9 => m_Wrapper.m_touches_Finger_9;
        public InputAction @Finger_pos_1 => m_Wrapper.m_touches_Finger_pos_1;
        public InputAction @Finger_pos_2 => m_Wrapper.m_touches_Finger_pos_2;
        public InputAction @Finger_pos_3 => m_Wrapper.m_touches_Finger_pos_3;
        public InputAction @Finger_pos_4 => m_Wrapper.m_touches_Finger_pos_4;
        public InputAction @Finger_pos_5 => m_Wrapper.m_touches_Finger_pos_5;
        public InputAction @Finger_pos_6 => m_Wrapper.m_touches_Finger_pos_6;
        public InputAction @Finger_pos_7 => m_Wrapper.m_touches_Finger_pos_7;
        public InputAction @Finger_pos_8 => m_Wrapper.m_touches_Finger_pos_8;
        public InputAction @Finger_pos_9 => m_Wrapper.m_touches_Finger_pos_9;

        /// <summary>
        /// Returns the shared touches map that every member of this struct works through.
        /// </summary>
        public InputActionMap Get()
        {
            return m_Wrapper.m_touches;
        }

        /// <summary>
        /// Enables only this map; since the asset has no other map, this matches the wrapper's
        /// Enable.
        /// </summary>
        public void Enable()
        {
            Get().Enable();
        }

        /// <summary>
        /// As with the wrapper's Disable, in-progress actions are canceled and registered handlers
        /// can see canceled.
        /// </summary>
        public void Disable()
        {
            Get().Disable();
        }

        /// <summary>
        /// True only while the touches map is enabled.
        /// </summary>
        public bool enabled => Get().enabled;

        /// <summary>
        /// Lets a TouchesActions be passed wherever an InputActionMap is expected.
        /// </summary>
        public static implicit operator InputActionMap(TouchesActions set)
        {
            return set.Get();
        }

        /// <summary>
        /// Registers one object for all eighteen actions, with each handler subscribed to started,
        /// performed and canceled. A handler therefore runs for every phase and must check
        /// context.phase when the phase matters. For a Finger_N press, started and performed arrive
        /// together, and release brings canceled.
        /// </summary>
        public void AddCallbacks(ITouchesActions instance)
        {
            // A null instance, or one already in the list by Equals, is ignored, so adding the
            // same object twice does not double its callbacks.
            if (instance == null || m_Wrapper.m_TouchesActionsCallbackInterfaces.Contains(instance))
                return;
            // Recorded before subscribing so RemoveCallbacks and SetCallbacks can find it later.
            m_Wrapper.m_TouchesActionsCallbackInterfaces.Add(instance);
            @Finger_1.started += instance.OnFinger_1;
            @Finger_1.performed += instance.OnFinger_1;
            @Finger_1.canceled += instance.OnFinger_1;
            @Finger_2.started += instance.OnFinger_2;
            @Finger_2.performed += instance.OnFinger_2;
            @Finger_2.canceled += instance.OnFinger_2;
            @Finger_3.started += instance.OnFinger_3;
            @Finger_3.performed += instance.OnFinger_3;
            @Finger_3.canceled += instance.OnFinger_3;
            @Finger_4.started += instance.OnFinger_4;
            @Finger_4.performed += instance.OnFinger_4;
            @Finger_4.canceled += instance.OnFinger_4;
            @Finger_5.started += instance.OnFinger_5;
            @Finger_5.performed += instance.OnFinger_5;
            @Finger_5.canceled += instance.OnFinger_5;
            @Finger_6.started += instance.OnFinger_6;
            @Finger_6.performed += instance.OnFinger_6;
            @Finger_6.canceled += instance.OnFinger_6;
            @Finger_7.started += instance.OnFinger_7;
            @Finger_7.performed += instance.OnFinger_7;
            @Finger_7.canceled += instance.OnFinger_7;
            @Finger_8.started += instance.OnFinger_8;
            @Finger_8.performed += instance.OnFinger_8;
            @Finger_8.canceled += instance.OnFinger_8;
            @Finger_9.started += instance.OnFinger_9;
            @Finger_9.performed += instance.OnFinger_9;
            @Finger_9.canceled += instance.OnFinger_9;
            // From here on are the position actions: performed comes with each change of the touch
            // position, read with context.ReadValue<Vector2>().
            @Finger_pos_1.started += instance.OnFinger_pos_1;
            @Finger_pos_1.performed += instance.OnFinger_pos_1;
            @Finger_pos_1.canceled += instance.OnFinger_pos_1;
            @Finger_pos_2.started += instance.OnFinger_pos_2;
            @Finger_pos_2.performed += instance.OnFinger_pos_2;
            @Finger_pos_2.canceled += instance.OnFinger_pos_2;
            @Finger_pos_3.started += instance.OnFinger_pos_3;
            @Finger_pos_3.performed += instance.OnFinger_pos_3;
            @Finger_pos_3.canceled += instance.OnFinger_pos_3;
            @Finger_pos_4.started += instance.OnFinger_pos_4;
            @Finger_pos_4.performed += instance.OnFinger_pos_4;
            @Finger_pos_4.canceled += instance.OnFinger_pos_4;
            @Finger_pos_5.started += instance.OnFinger_pos_5;
            @Finger_pos_5.performed += instance.OnFinger_pos_5;
            @Finger_pos_5.canceled += instance.OnFinger_pos_5;
            @Finger_pos_6.started += instance.OnFinger_pos_6;
            @Finger_pos_6.performed += instance.OnFinger_pos_6;
            @Finger_pos_6.canceled += instance.OnFinger_pos_6;
            @Finger_pos_7.started += instance.OnFinger_pos_7;
            @Finger_pos_7.performed += instance.OnFinger_pos_7;
            @Finger_pos_7.canceled += instance.OnFinger_pos_7;
            @Finger_pos_8.started += instance.OnFinger_pos_8;
            @Finger_pos_8.performed += instance.OnFinger_pos_8;
            @Finger_pos_8.canceled += instance.OnFinger_pos_8;
            @Finger_pos_9.started += instance.OnFinger_pos_9;
            @Finger_pos_9.performed += instance.OnFinger_pos_9;
            @Finger_pos_9.canceled += instance.OnFinger_pos_9;
        }

        /// <summary>
        /// Removes exactly the subscriptions AddCallbacks makes, so an action added there needs its
        /// matching lines here. Removing a handler that was never added does nothing for C# events.
        /// The list itself is left to the callers.
        /// </summary>
        private void UnregisterCallbacks(ITouchesActions instance)
        {
            @Finger_1.started -= instance.OnFinger_1;
            @Finger_1.performed -= instance.OnFinger_1;
            @Finger_1.canceled -= instance.OnFinger_1;
            @Finger_2.started -= instance.OnFinger_2;
            @Finger_2.performed -= instance.OnFinger_2;
            @Finger_2.canceled -= instance.OnFinger_2;
            @Finger_3.started -= instance.OnFinger_3;
            @Finger_3.performed -= instance.OnFinger_3;
            @Finger_3.canceled -= instance.OnFinger_3;
            @Finger_4.started -= instance.OnFinger_4;
            @Finger_4.performed -= instance.OnFinger_4;
            @Finger_4.canceled -= instance.OnFinger_4;
            @Finger_5.started -= instance.OnFinger_5;
            @Finger_5.performed -= instance.OnFinger_5;
            @Finger_5.canceled -= instance.OnFinger_5;
            @Finger_6.started -= instance.OnFinger_6;
            @Finger_6.performed -= instance.OnFinger_6;
            @Finger_6.canceled -= instance.OnFinger_6;
            @Finger_7.started -= instance.OnFinger_7;
            @Finger_7.performed -= instance.OnFinger_7;
            @Finger_7.canceled -= instance.OnFinger_7;
            @Finger_8.started -= instance.OnFinger_8;
            @Finger_8.performed -= instance.OnFinger_8;
            @Finger_8.canceled -= instance.OnFinger_8;
            @Finger_9.started -= instance.OnFinger_9;
            @Finger_9.performed -= instance.OnFinger_9;
            @Finger_9.canceled -= instance.OnFinger_9;
            @Finger_pos_1.started -= instance.OnFinger_pos_1;
            @Finger_pos_1.performed -= instance.OnFinger_pos_1;
            @Finger_pos_1.canceled -= instance.OnFinger_pos_1;
            @Finger_pos_2.started -= instance.OnFinger_pos_2;
            @Finger_pos_2.performed -= instance.OnFinger_pos_2;
            @Finger_pos_2.canceled -= instance.OnFinger_pos_2;
            @Finger_pos_3.started -= instance.OnFinger_pos_3;
            @Finger_pos_3.performed -= instance.OnFinger_pos_3;
            @Finger_pos_3.canceled -= instance.OnFinger_pos_3;
            @Finger_pos_4.started -= instance.OnFinger_pos_4;
            @Finger_pos_4.performed -= instance.OnFinger_pos_4;
            @Finger_pos_4.canceled -= instance.OnFinger_pos_4;
            @Finger_pos_5.started -= instance.OnFinger_pos_5;
            @Finger_pos_5.performed -= instance.OnFinger_pos_5;
            @Finger_pos_5.canceled -= instance.OnFinger_pos_5;
            @Finger_pos_6.started -= instance.OnFinger_pos_6;
            @Finger_pos_6.performed -= instance.OnFinger_pos_6;
            @Finger_pos_6.canceled -= instance.OnFinger_pos_6;
            @Finger_pos_7.started -= instance.OnFinger_pos_7;
            @Finger_pos_7.performed -= instance.OnFinger_pos_7;
            @Finger_pos_7.canceled -= instance.OnFinger_pos_7;
            @Finger_pos_8.started -= instance.OnFinger_pos_8;
            @Finger_pos_8.performed -= instance.OnFinger_pos_8;
            @Finger_pos_8.canceled -= instance.OnFinger_pos_8;
            @Finger_pos_9.started -= instance.OnFinger_pos_9;
            @Finger_pos_9.performed -= instance.OnFinger_pos_9;
            @Finger_pos_9.canceled -= instance.OnFinger_pos_9;
        }

        /// <summary>
        /// Unsubscribes only when the instance was in the list, so removing an object never added,
        /// or removing it twice, does nothing.
        /// </summary>
        public void RemoveCallbacks(ITouchesActions instance)
        {
            if (m_Wrapper.m_TouchesActionsCallbackInterfaces.Remove(instance))
                UnregisterCallbacks(instance);
        }

        /// <summary>
        /// Replaces all registered objects with this one: each is unsubscribed, the list is
        /// emptied, then AddCallbacks adds the new one. Passing null leaves no callbacks at all,
        /// because AddCallbacks ignores null.
        /// </summary>
        public void SetCallbacks(ITouchesActions instance)
        {
            // The list is read during the loop and cleared only after it, so it is never changed
            // while being enumerated.
            foreach (var item in m_Wrapper.m_TouchesActionsCallbackInterfaces)
                UnregisterCallbacks(item);
            m_Wrapper.m_TouchesActionsCallbackInterfaces.Clear();
            AddCallbacks(instance);
        }
    }

    /// <summary>
    /// Builds a new struct on each access; it holds only one reference, and every instance reaches
    /// the same map and callback list.
    /// </summary>
    public TouchesActions @touches => new TouchesActions(this);

    /// <summary>
    /// An implementer gets all eighteen callbacks once registered; each receives the
    /// CallbackContext, whose phase tells started, performed or canceled.
    /// </summary>
    public interface ITouchesActions
    {
        /// <summary>
        /// Finger_1 to Finger_9 receive the presses of touch0 to touch8.
        /// </summary>
        void OnFinger_1(InputAction.CallbackContext context);
        void OnFinger_2(InputAction.CallbackContext context);
        void OnFinger_3(InputAction.CallbackContext context);
        void OnFinger_4(InputAction.CallbackContext context);
        void OnFinger_5(InputAction.CallbackContext context);
        void OnFinger_6(InputAction.CallbackContext context);
        void OnFinger_7(InputAction.CallbackContext context);
        void OnFinger_8(InputAction.CallbackContext context);
        void OnFinger_9(InputAction.CallbackContext context);
        /// <summary>
        /// Finger_pos_N receives the Vector2 screen position of touch N-1.
        /// </summary>
        void OnFinger_pos_1(InputAction.CallbackContext context);
        void OnFinger_pos_2(InputAction.CallbackContext context);
        void OnFinger_pos_3(InputAction.CallbackContext context);
        void OnFinger_pos_4(InputAction.CallbackContext context);
        void OnFinger_pos_5(InputAction.CallbackContext context);
        void OnFinger_pos_6(InputAction.CallbackContext context);
        void OnFinger_pos_7(InputAction.CallbackContext context);
        void OnFinger_pos_8(InputAction.CallbackContext context);
        void OnFinger_pos_9(InputAction.CallbackContext context);
    }
}
