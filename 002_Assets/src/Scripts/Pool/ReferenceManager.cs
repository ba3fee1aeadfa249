/*
 * Sets the ReferencePool strict-check flag when the manager initializes and clears every pool when
 * the game quits. Initialize turns the serialized ReferenceStrictCheckType into a bool. It assigns
 * that bool through the EnableStrictCheck property, which writes the static pool flag and logs a
 * warning whenever checking is switched on.
 */
using GARMERO;
using GARMERO.Mode;
using UnityEngine;

namespace GARMERO.Pool
{
    [CreateAssetMenu(fileName = "ReferenceManager", menuName = "GARMEROFrame/Manager/ReferenceManager", order = 1)]
    public class ReferenceManager : ManagerBase<ReferenceManager>
    {
        [SerializeField] private ReferenceStrictCheckType m_EnableStrictCheck;

        public bool EnableStrictCheck
        {
            get => ReferencePool.EnableStrictCheck;
            set
            {
                ReferencePool.EnableStrictCheck = value;
                if (value)
                {
                    Debug.Log("Strict checking is enabled for the Reference Pool. It will drastically affect the performance.");
                }
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            switch (m_EnableStrictCheck)
            {
                case ReferenceStrictCheckType.AlwaysEnable:
                    EnableStrictCheck = true;
                    break;
                case ReferenceStrictCheckType.OnlyEnableWhenDevelopment:
                    // Debug.isDebugBuild is true in development builds and in the editor.
                    EnableStrictCheck = Debug.isDebugBuild;
                    break;
                case ReferenceStrictCheckType.OnlyEnableInEditor:
                    EnableStrictCheck = Application.isEditor;
                    break;
                // Any other enum value, including unlisted ones, turns checking off.
                default:
                    EnableStrictCheck = false;
                    break;
            }
        }


        public override void OnQuitGame()
        {
            ReferencePool.ClearAll();
        }
    }
}
