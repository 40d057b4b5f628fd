/*
 * A spot object that adds no behaviour beyond its base class.
 */
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene.Shrine.MainSector
{
    public class ShrineLongGrass : SpotObject
    {

    }
}
