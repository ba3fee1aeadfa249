// Stand-in for UnityEngine.InputSystem.InputBinding and InputControlScheme: binding paths and groups; a mask matches by its set fields.
using System;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public struct InputBinding
    {
        public InputBinding(string path, string action = null, string groups = null, string processors = null, string interactions = null,
            string name = null)
        {
            this.path = path;
            this.action = action;
            this.groups = groups;
            this.processors = processors;
            this.interactions = interactions;
            this.name = name;
            isComposite = false;
            isPartOfComposite = false;
            id = Guid.NewGuid();
        }

        public string name { get; set; }
        public string path { get; set; }
        public string action { get; set; }
        public string groups { get; set; }
        public string processors { get; set; }
        public string interactions { get; set; }
        public bool isComposite { get; set; }
        public bool isPartOfComposite { get; set; }
        public Guid id { get; set; }

        public static InputBinding MaskByGroup(string group) => new InputBinding { groups = group };

        // As a mask: every field set here must match; groups match when the binding is in any of the mask's groups.
        internal bool Matches(InputBinding binding)
        {
            // Unlike the Input System's mask, a set id is never compared here, so two bindings
            // differing only by id both match.
            if (path != null && !string.Equals(path, binding.path, StringComparison.OrdinalIgnoreCase)) return false;
            if (action != null && !string.Equals(action, binding.action, StringComparison.OrdinalIgnoreCase)) return false;
            if (name != null && !string.Equals(name, binding.name, StringComparison.OrdinalIgnoreCase)) return false;
            if (groups != null)
            {
                var have = (binding.groups ?? "").Split(';');
                if (!groups.Split(';').Any(g => have.Contains(g, StringComparer.OrdinalIgnoreCase))) return false;
            }

            return true;
        }

        public override string ToString() => $"{action}:{path}" + (string.IsNullOrEmpty(groups) ? "" : $" [{groups}]");
    }

    /// <summary>
    /// Holds only a name and binding group; the Input System's control scheme also lists device
    /// requirements.
    /// </summary>
    public struct InputControlScheme
    {
        public InputControlScheme(string name, string bindingGroup = null)
        {
            this.name = name;
            this.bindingGroup = bindingGroup ?? name;
        }

        public string name { get; }
        public string bindingGroup { get; }

        public override string ToString() => name;
    }
}
