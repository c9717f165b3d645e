/*
 * Plain settings for one ad unit, with separate unit ids for Android and iOS.
 */
namespace Ixberex
{
    public class AdsUnitConfig
    {
        public string Id;

        public int AdType;

        public string AdInterface;

        public string AdPlatform;
      
        public int Ecpm;

        public string UnitIDAndroid;

        public string UnitIDIos;
    }
}
