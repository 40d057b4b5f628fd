namespace Obmelia
{
    // Keys of EffectManager's general effect table
    public enum GeneralVFX
    {
        /// <summary>
        /// None is the zero value, so a field left unset holds this key.
        /// </summary>
        None,
    }
}
