using GARMERO.Pool;

namespace GARMERO.Mode {
    public enum ReferenceStrictCheckType : byte {
        /// <summary>
        /// This type of strict check will be always enabled.
        /// </summary>
        AlwaysEnable,

        /// <summary>
        /// This type of strict check will be enabled automatically in Development environment.
        /// </summary>
        OnlyEnableWhenDevelopment,

        /// <summary>
        /// This type of strict check will be enabled automatically in and Editor environment.
        /// </summary>
        OnlyEnableInEditor,

        /// <summary>
        /// This type of strict check will be always disabled.
        /// </summary>
        AlwaysDisable,
    }
}
