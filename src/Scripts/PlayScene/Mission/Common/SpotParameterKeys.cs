/*
 * One enum of keys; SubSpotData, its only member, has value zero.
 */
namespace PelleTec.Data
{
    public enum SpotParameterKeys { SubSpotData }
}
