/*
 * Mio's mission pattern at the rabbit-finding spot, with sector 0 and set point 0. It is offered
 * for a date only while RabbitData reports the rabbit's life state as Alive.
 */
using Obmelia.PlayScene.StateMachine;
using Steamworks;
using UnityEngine;
using UnityEngine.UIElements;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.CharacterPattern
{
  public class MioPattern_Mission_Find_Rabbit : MioPattern
  {
    public override CharacterPatternType Type => CharacterPatternType.Mission;
    
    public override SpotID Spot => SpotID.Rabbit_Find;

    public override int Sector => 0;

    public override int SetPoint => 0;
    
    public override bool CanSetDate => RabbitData.State == RabbitData.LifeState.Alive;
  }
}
