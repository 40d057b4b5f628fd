/*
 * Asami's mission pattern for the galaxy spot, which is open only on a clean galaxy condition.
 * When it is set and unset, it also moves the scene's YorPattern onto and off a window.
 */
using Obmelia.PlayScene.StateMachine;
using Steamworks;
using UnityEngine;
using UnityEngine.UIElements;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.CharacterPattern
{
  public partial class AsamiPattern_Mission_Galaxy_Star : AsamiPattern
  {
    public override CharacterPatternType Type => CharacterPatternType.Mission;
    
    public override SpotID Spot => SpotID.Galaxy;

    public override int Sector => 0;

    public override int SetPoint => 0;

    public override bool CanSetDate => GalaxyData.Condition.Contains(ConditionType.CleanGalaxy);

    public override bool Set()
    {
      if (!base.Set())
        return false;
      
      // Only galaxy role 2 hangs Yor on the window; with any other role, Yor is left as is.
      if (GalaxyRole == 2)
      {
        var yor = FindAnyObjectByType<YorPattern>();
        
        if (yor != null)
          yor.HangOnWindow();
      }
      
      return true;
    }
    
    public override bool Unset()
    {
      if (!base.Unset())
        return false;
    
      // Runs for every role, so Yor is taken off the window even when Set never hung it there.
      var yor = FindAnyObjectByType<YorPattern>();
      
      if (yor != null)
        yor.GetOffWindow();
      
      return true;
    }
  }
}
