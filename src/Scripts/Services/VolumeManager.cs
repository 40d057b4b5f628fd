/*
 * Writes the master volume under its property name, then writes each sound volume under the ES3
 * key mapped to its sound type.
 */
namespace Obmelia
{
    // Saves the sound volumes that OptionManager keeps.
    public class VolumeManager : Singleton<VolumeManager>
    {
        public void SaveVolume()
        {
            ES3.Save(nameof(OptionManager.MasterVolume), OptionManager.MasterVolume);
            foreach (var pair in OptionManager.ES3SoundVolumeKeys)
                ES3.Save(pair.Value, OptionManager.SoundVolumes[pair.Key]);
        }
    }
}
