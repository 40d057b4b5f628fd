/*
 * Asami's mission pattern for the clam spot, placed at sector 0 and set point 0.
 */
using Obmelia.PlayScene.StateMachine;
using Steamworks;
using UnityEngine;
using UnityEngine.UIElements;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.CharacterPattern
{
  public class AsamiPattern_Mission_Clam_Chowder : AsamiPattern
  {
    public override CharacterPatternType Type => CharacterPatternType.Mission;
    
    public override SpotID Spot => SpotID.Clam;

    public override int Sector => 0;

    public override int SetPoint => 0;

    /// <summary>
    /// Offered for a date only while ClamData's condition set holds CleanClam; in any other state
    /// this mission stays unavailable.
    /// </summary>
    public override bool CanSetDate => ClamData.Condition.Contains(ConditionType.CleanClam);
  }
}
