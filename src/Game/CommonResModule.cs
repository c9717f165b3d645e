/*
 * Loads the resources queued on the shared ResHolder loader, synchronously, when the module's
 * component wakes.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class CommonResModule : AbstractModule
    {
        protected override void OnComAwake()
        {
            TSingleton<ResHolder>.S.loader.LoadSync();
        }

        private void HolderCommondAudio()
        {

        }
    }

}
