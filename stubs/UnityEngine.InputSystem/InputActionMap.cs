// Stand-in for UnityEngine.InputSystem.InputActionMap, InputActionAsset (with FromJson) and the IInputActionCollection interfaces.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public interface IInputActionCollection : IEnumerable<InputAction>
    {
        InputBinding? bindingMask { get; set; }
        ReadOnlyArray<InputDevice>? devices { get; set; }
        ReadOnlyArray<InputControlScheme> controlSchemes { get; }
        bool Contains(InputAction action);
        void Enable();
        void Disable();
    }

    public interface IInputActionCollection2 : IInputActionCollection
    {
        IEnumerable<InputBinding> bindings { get; }
        InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false);
        int FindBinding(InputBinding mask, out InputAction action);
    }

    public sealed class InputActionMap : IInputActionCollection2, IDisposable
    {
        internal readonly List<InputAction> Actions = new List<InputAction>();
        private InputBinding? m_BindingMask;
        private ReadOnlyArray<InputDevice>? m_Devices;

        public InputActionMap(string name = null)
        {
            this.name = name ?? "";
        }

        public string name { get; }
        public Guid id { get; internal set; } = Guid.NewGuid();
        public InputActionAsset asset { get; internal set; }
        public ReadOnlyArray<InputAction> actions => new ReadOnlyArray<InputAction>(Actions.ToArray());
        public IEnumerable<InputBinding> bindings => Actions.SelectMany(a => a.Bindings);
        public bool enabled => Actions.Any(a => a.enabled);
        public ReadOnlyArray<InputControlScheme> controlSchemes => asset != null ? asset.controlSchemes : new ReadOnlyArray<InputControlScheme>(null);

        public InputBinding? bindingMask
        {
            get => m_BindingMask;
            set
            {
                m_BindingMask = value;
                MarkDirty();
            }
        }

        public ReadOnlyArray<InputDevice>? devices
        {
            get => m_Devices;
            set
            {
                m_Devices = value;
                MarkDirty();
            }
        }

        public InputAction this[string actionNameOrId] => FindAction(actionNameOrId, true);

        internal void MarkDirty()
        {
            foreach (var action in Actions)
                action.MarkDirty();
        }

        /// <summary>
        /// Unity refuses to add an action to a map that is enabled and throws; this stub makes no
        /// such check and only rejects a second action of the same name (matched
        /// case-insensitively), so code that works here may throw in Unity.
        /// </summary>
        internal void AddActionInternal(InputAction action)
        {
            if (FindAction(action.name) != null) throw new InvalidOperationException($"Cannot add action '{action.name}' twice to map '{name}'");
            action.actionMap = this;
            Actions.Add(action);
        }

        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            var found = Actions.FirstOrDefault(a => string.Equals(a.name, actionNameOrId, StringComparison.OrdinalIgnoreCase))
                        ?? Actions.FirstOrDefault(a => Guid.TryParse(actionNameOrId?.Trim('{', '}'), out var id) && a.id == id);
            if (found == null && throwIfNotFound)
                throw new ArgumentException($"No action '{actionNameOrId}' in map '{name}'", nameof(actionNameOrId));
            return found;
        }

        public int FindBinding(InputBinding mask, out InputAction action)
        {
            foreach (var a in Actions)
            {
                for (int i = 0; i < a.Bindings.Count; i++)
                {
                    if (!mask.Matches(a.Bindings[i])) continue;
                    action = a;
                    return i;
                }
            }

            action = null;
            return -1;
        }

        public bool Contains(InputAction action) => action != null && Actions.Contains(action);

        public void Enable()
        {
            foreach (var action in Actions)
                action.Enable();
        }

        public void Disable()
        {
            foreach (var action in Actions)
                action.Disable();
        }

        public IEnumerator<InputAction> GetEnumerator() => Actions.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose() => Disable();

        public override string ToString() => asset != null ? $"{asset.name}:{name}" : name;
    }

    public class InputActionAsset : ScriptableObject, IInputActionCollection2
    {
        internal readonly List<InputActionMap> Maps = new List<InputActionMap>();
        private readonly List<InputControlScheme> m_ControlSchemes = new List<InputControlScheme>();
        private InputBinding? m_BindingMask;
        private ReadOnlyArray<InputDevice>? m_Devices;

        public ReadOnlyArray<InputActionMap> actionMaps => new ReadOnlyArray<InputActionMap>(Maps.ToArray());
        public ReadOnlyArray<InputControlScheme> controlSchemes => new ReadOnlyArray<InputControlScheme>(m_ControlSchemes.ToArray());
        public IEnumerable<InputBinding> bindings => Maps.SelectMany(m => m.bindings);
        public bool enabled => Maps.Any(m => m.enabled);

        public InputBinding? bindingMask
        {
            get => m_BindingMask;
            set
            {
                m_BindingMask = value;
                foreach (var map in Maps)
                    map.MarkDirty();
            }
        }

        public ReadOnlyArray<InputDevice>? devices
        {
            get => m_Devices;
            set
            {
                m_Devices = value;
                foreach (var map in Maps)
                    map.MarkDirty();
            }
        }

        /// <summary>
        /// Unlike Unity, this stub does not check whether the asset is enabled before adding a map;
        /// only a duplicate map name (matched case-insensitively) is rejected.
        /// </summary>
        internal void AddMapInternal(InputActionMap map)
        {
            if (FindActionMap(map.name) != null) throw new InvalidOperationException($"Cannot add map '{map.name}' twice to asset '{name}'");
            map.asset = this;
            Maps.Add(map);
            map.MarkDirty();
        }

        public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false)
        {
            var found = Maps.FirstOrDefault(m => string.Equals(m.name, nameOrId, StringComparison.OrdinalIgnoreCase))
                        ?? Maps.FirstOrDefault(m => Guid.TryParse(nameOrId?.Trim('{', '}'), out var id) && m.id == id);
            if (found == null && throwIfNotFound)
                throw new ArgumentException($"No action map '{nameOrId}' in asset '{name}'", nameof(nameOrId));
            return found;
        }

        // "Map/Action" or just "Action" (first map that has it), or an action id.
        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            InputAction found = null;
            int slash = actionNameOrId?.IndexOf('/') ?? -1;
            if (slash > 0)
                found = FindActionMap(actionNameOrId.Substring(0, slash))?.FindAction(actionNameOrId.Substring(slash + 1));
            else if (actionNameOrId != null)
                found = Maps.Select(m => m.FindAction(actionNameOrId)).FirstOrDefault(a => a != null);
            if (found == null && throwIfNotFound)
                throw new ArgumentException($"No action '{actionNameOrId}' in asset '{name}'", nameof(actionNameOrId));
            return found;
        }

        public int FindBinding(InputBinding mask, out InputAction action)
        {
            foreach (var map in Maps)
            {
                int index = map.FindBinding(mask, out action);
                if (index >= 0) return index;
            }

            action = null;
            return -1;
        }

        public int FindControlSchemeIndex(string name) =>
            m_ControlSchemes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));

        public InputControlScheme? FindControlScheme(string name)
        {
            int index = FindControlSchemeIndex(name);
            return index < 0 ? (InputControlScheme?)null : m_ControlSchemes[index];
        }

        public bool Contains(InputAction action) => Maps.Any(m => m.Contains(action));

        public void Enable()
        {
            foreach (var map in Maps)
                map.Enable();
        }

        public void Disable()
        {
            foreach (var map in Maps)
                map.Disable();
        }

        public IEnumerator<InputAction> GetEnumerator() => Maps.SelectMany(m => m.Actions).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void OnDestroy() => Disable();

        public static InputActionAsset FromJson(string json)
        {
            var asset = CreateInstance<InputActionAsset>();
            asset.LoadFromJson(json);
            return asset;
        }

        // The .inputactions format: { name, maps: [{ name, id, actions: [{ name, type, id, expectedControlType, processors,
        // interactions, initialStateCheck }], bindings: [{ name, id, path, interactions, processors, groups, action,
        // isComposite, isPartOfComposite }] }], controlSchemes: [{ name, bindingGroup }] }.
        public void LoadFromJson(string json)
        {
            Disable();
            Maps.Clear();
            m_ControlSchemes.Clear();
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            var root = doc.RootElement;
            name = Str(root, "name") ?? name;
            foreach (var m in Items(root, "maps"))
            {
                var map = new InputActionMap(Str(m, "name"));
                if (Guid.TryParse(Str(m, "id"), out var mapId)) map.id = mapId;
                foreach (var a in Items(m, "actions"))
                {
                    var type = Enum.TryParse(Str(a, "type"), true, out InputActionType t) ? t : InputActionType.Value;
                    var action = new InputAction(Str(a, "name"), type, null, Str(a, "interactions"), Str(a, "processors"), Str(a, "expectedControlType"))
                    {
                        InitialStateCheck = Bool(a, "initialStateCheck")
                    };
                    if (Guid.TryParse(Str(a, "id"), out var actionId)) action.id = actionId;
                    map.AddActionInternal(action);
                }

                foreach (var b in Items(m, "bindings"))
                {
                    var binding = new InputBinding(Str(b, "path"), Str(b, "action"), Str(b, "groups"), Str(b, "processors"), Str(b, "interactions"),
                        Str(b, "name"))
                    {
                        isComposite = Bool(b, "isComposite"),
                        isPartOfComposite = Bool(b, "isPartOfComposite")
                    };
                    if (Guid.TryParse(Str(b, "id"), out var bindingId)) binding.id = bindingId;
                    // A binding whose "action" names no action of this map is dropped here, with a
                    // warning. In Unity, bindings are stored on the map itself, so such a binding
                    // stays in the map's bindings, and FindBinding and the bindings list will
                    // differ between the two.
                    var target = map.FindAction(binding.action);
                    if (target == null)
                    {
                        Debug.LogWarning($"Input actions '{name}': binding {binding.path} names no action of map '{map.name}'");
                        continue;
                    }

                    target.AddBindingInternal(binding);
                }

                AddMapInternal(map);
            }

            foreach (var s in Items(root, "controlSchemes"))
                m_ControlSchemes.Add(new InputControlScheme(Str(s, "name"), Str(s, "bindingGroup")));
        }

        private static IEnumerable<JsonElement> Items(JsonElement e, string property) =>
            e.ValueKind == JsonValueKind.Object && e.TryGetProperty(property, out var list) && list.ValueKind == JsonValueKind.Array
                ? list.EnumerateArray().ToList()
                : Enumerable.Empty<JsonElement>();

        private static string Str(JsonElement e, string property) =>
            e.TryGetProperty(property, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;

        private static bool Bool(JsonElement e, string property) =>
            e.TryGetProperty(property, out var v) && (v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.String && v.GetString() == "true"));
    }

    // Building maps, actions and bindings in code (the Input System's setup extensions).
    public static class InputActionSetupExtensions
    {
        /// <summary>
        /// Holds only the action and the index of the new binding in that action's own binding
        /// list. Unity's BindingSyntax also has fluent methods such as WithGroup and WithProcessor,
        /// which this stub does not provide.
        /// </summary>
        public struct BindingSyntax
        {
            internal BindingSyntax(InputAction action, int index)
            {
                this.action = action;
                bindingIndex = index;
            }

            public InputAction action { get; }
            public int bindingIndex { get; }
        }

        public struct CompositeSyntax
        {
            private readonly InputAction m_Action;

            internal CompositeSyntax(InputAction action)
            {
                m_Action = action;
            }

            public CompositeSyntax With(string name, string binding, string groups = null, string processors = null)
            {
                m_Action.AddBindingInternal(new InputBinding(binding, m_Action.name, groups, processors, null, name) { isPartOfComposite = true });
                return this;
            }
        }

        public static InputActionMap AddActionMap(this InputActionAsset asset, string name)
        {
            var map = new InputActionMap(name);
            asset.AddMapInternal(map);
            return map;
        }

        public static void AddActionMap(this InputActionAsset asset, InputActionMap map) => asset.AddMapInternal(map);

        public static InputAction AddAction(this InputActionMap map, string name, InputActionType type = default, string binding = null,
            string interactions = null, string processors = null, string groups = null, string expectedControlType = null)
        {
            var action = new InputAction(name, type, null, interactions, processors, expectedControlType);
            if (!string.IsNullOrEmpty(binding))
                action.AddBindingInternal(new InputBinding(binding, name, groups));
            map.AddActionInternal(action);
            return action;
        }

        public static BindingSyntax AddBinding(this InputAction action, string path, string interactions = null, string processors = null,
            string groups = null)
        {
            action.AddBindingInternal(new InputBinding(path, action.name, groups, processors, interactions));
            return new BindingSyntax(action, action.Bindings.Count - 1);
        }

        public static CompositeSyntax AddCompositeBinding(this InputAction action, string composite, string interactions = null,
            string processors = null)
        {
            action.AddBindingInternal(new InputBinding(composite, action.name, null, processors, interactions) { isComposite = true });
            return new CompositeSyntax(action);
        }
    }
}
