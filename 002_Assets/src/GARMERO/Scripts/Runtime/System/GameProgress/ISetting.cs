/*
 * Declares loading settings into a VContainer container builder and saving settings.
 */
using VContainer;

namespace GARMERO.GameProgress
{
    public interface ISetting
    {
        void LoadSetting(IContainerBuilder builder);
        
        void SaveSetting();
    }
}
