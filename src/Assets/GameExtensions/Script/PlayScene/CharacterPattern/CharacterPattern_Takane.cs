/*
 * Takane's home schedule patterns, which mirror Mio's. The abstract TakanePattern binds the
 * character to Takane and, after a successful base Set, reparents it under the Persistent
 * instance. Concrete classes fix a spot, sector 0 and set point 0. The washer, kitchen and
 * dish-washing patterns reset the sprite flip on set and unset, and the living room pattern locks
 * Ytoon's bring input.
 */
using Obmelia.PlayScene.StateMachine;
using Steamworks;
using UnityEngine;
using UnityEngine.UIElements;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.CharacterPattern
{
  public abstract partial class TakanePattern : CharacterPatternBase
  {
    public override CharacterID CharacterID => CharacterID.Takane;

    public override bool Set()
    {
      if (!base.Set())
        return false;

      // Runs only when base.Set returned true, so a failed placement leaves the character's parent
      // untouched.
      character.transform.SetParent(Persistent.instance.transform);

      return true;
    }
  }

  public class TakanePattern_Home_BathRoom : TakanePattern
  {
    public override SpotID Spot => SpotID.Home_BathRoom;
    public override int Sector => 0;

    public override int SetPoint => 0;
  }

  public class TakanePattern_Home_BathRoom_Washer : TakanePattern
  {
    public override SpotID Spot => SpotID.Home_BathRoom_Washer;

    public override int Sector => 0;

    public override int SetPoint => 0;

    public override bool Set()
    {
      if (!base.Set())
        return false;
      
      character.sr.flipX = false;

      return true;
    }

    public override bool Unset()
    {
      if (!base.Unset())
        return false;

      // Unset applies the same reset, leaving the sprite unflipped after this pattern ends.
      character.sr.flipX = false;

      return true;
    }
  }

  public class TakanePattern_Home_Kitchen : TakanePattern
  {
    public override SpotID Spot => SpotID.Home_Kitchen;

    public override int Sector => 0;

    public override int SetPoint => 0;

    public override bool Set()
    {
      if (!base.Set())
        return false;

      character.sr.flipX = false;

      return true;
    }

    public override bool Unset()
    {
      if (!base.Unset())
        return false;

      character.sr.flipX = false;

      return true;
    }
  }

  public class TakanePattern_Home_Kitchen_WashingDish : TakanePattern
  {
    public override SpotID Spot => SpotID.Home_Kitchen_WashingDish;

    public override int Sector => 0;

    public override int SetPoint => 0;

    public override bool Set()
    {
      if (!base.Set())
        return false;

      character.sr.flipX = false;

      return true;
    }

    public override bool Unset()
    {
      if (!base.Unset())
        return false;

      character.sr.flipX = false;

      return true;
    }
  }

  public class TakanePattern_Home_LivingRoom : TakanePattern
  {
    public override SpotID Spot => SpotID.Home_LivingRoom;

    public override int Sector => 0;

    /// <summary>
    /// The set point is 0 here, whereas Mio's living room pattern uses 4.
    /// </summary>
    public override int SetPoint => 0;

    public override bool Set()
    {
      if (!base.Set())
        return false;

      // With no Ytoon in the scene, the lock and the bark are skipped, and Set still returns true.
      var ytoon = FindAnyObjectByType<Ytoon>();

      if (ytoon != null)
      {
        ytoon.BringInputEnabled = false;
        // The handler re-enables bring input on Ytoon's next trigger, ending the lock taken just
        // above.
        ytoon.onTrigger += () => ytoon.BringInputEnabled = true;
        
        // Takane's bark line differs from Mio's, and unlike Mio's pattern, no ShowNoDeviceFund
        // call follows it.
        ytoon.Bark("으르르르릉...");
      }

      return true;
    }

    public override bool Unset()
    {
      if (!base.Unset())
        return false;

      var ytoon = FindAnyObjectByType<Ytoon>();

      // Input is locked again on unset only when RabbitCatcher is 3.
      if (ytoon != null && ytoon.RabbitCatcher == 3)
      {
        ytoon.BringInputEnabled = false;
        ytoon.onTrigger += () => ytoon.BringInputEnabled = true;
      }

      return true;
    }
  }

  public class TakanePattern_Home_LivingRoom_Duster : TakanePattern
  {
    /// <summary>
    /// The remaining Takane patterns only choose a spot and add nothing to TakanePattern's Set.
    /// </summary>
    public override SpotID Spot => SpotID.Home_LivingRoom_Duster;

    public override int Sector => 0;

    public override int SetPoint => 0;
  }

  public class TakanePattern_Home_LivingRoom_Vacuum : TakanePattern
  {
    public override SpotID Spot => SpotID.Home_LivingRoom_Vacuum;

    public override int Sector => 0;

    public override int SetPoint => 0;
  }

  public class TakanePattern_Home_SecondFloor : TakanePattern
  {
    public override SpotID Spot => SpotID.Home_SecondFloor;

    public override int Sector => 0;

    public override int SetPoint => 0;
  }
}
