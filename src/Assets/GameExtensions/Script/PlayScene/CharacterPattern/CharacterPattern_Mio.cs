/*
 * Mio's schedule patterns for the rooms of the home. The abstract MioPattern binds each subclass
 * to Mio, and after a successful base Set it reparents the character under the Persistent
 * instance. Each concrete class picks a spot, a sector and a set point. Several also reset the
 * sprite flip, and the living room pattern locks Ytoon's bring input until its next trigger.
 */
using Obmelia.PlayScene.StateMachine;
using Steamworks;
using UnityEngine;
using UnityEngine.UIElements;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.CharacterPattern
{
  /// <summary>
  /// Base for the Mio patterns below; subclasses that override Set or Unset call the base first and
  /// stop as soon as it returns false.
  /// </summary>
  public abstract class MioPattern : CharacterPatternBase
  {
    public override CharacterID CharacterID => CharacterID.Mio;

    public override bool Set()
    {
      if (!base.Set())
        return false;

      // Reached only after base.Set succeeds; the one-argument SetParent keeps the character's
      // world position while moving it under the Persistent instance.
      character.transform.SetParent(Persistent.instance.transform);

      return true;
    }
  }

  public class MioPattern_Home_BathRoom : MioPattern
  {
    public override SpotID Spot => SpotID.Home_BathRoom;
    public override int Sector => 0;

    public override int SetPoint => 0;
  }

  public class MioPattern_Home_BathRoom_Washer : MioPattern
  {
    public override SpotID Spot => SpotID.Home_BathRoom_Washer;

    public override int Sector => 0;

    public override int SetPoint => 0;

    public override bool Set()
    {
      if (!base.Set())
        return false;
      
      // Resets the sprite to its unflipped facing while Mio is at the washer spot.
      character.sr.flipX = false;

      return true;
    }

    public override bool Unset()
    {
      if (!base.Unset())
        return false;

      // Unset applies the same reset, so the sprite leaves this spot unflipped whichever way it
      // was facing.
      character.sr.flipX = false;

      return true;
    }
  }

  public class MioPattern_Home_Kitchen : MioPattern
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

  public class MioPattern_Home_Kitchen_WashingDish : MioPattern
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

  public partial class MioPattern_Home_LivingRoom : MioPattern
  {
    public override SpotID Spot => SpotID.Home_LivingRoom;

    public override int Sector => 0;

    /// <summary>
    /// The living room is the only Mio home pattern here with a set point other than 0; it uses 4.
    /// </summary>
    public override int SetPoint => 4;

    public override bool Set()
    {
      if (!base.Set())
        return false;

      // When the scene has no Ytoon, the lock, bark and ShowNoDeviceFund are all skipped, and Set
      // still returns true.
      var ytoon = FindAnyObjectByType<Ytoon>();

      if (ytoon != null)
      {
        // Bring input stays disabled until Ytoon's next onTrigger, whose handler turns it back on.
        ytoon.BringInputEnabled = false;
        ytoon.onTrigger += () => ytoon.BringInputEnabled = true;
        
        // Ytoon barks a fixed line, then ShowNoDeviceFund runs; both happen only when a Ytoon was
        // found.
        ytoon.Bark("히 힝...");

        ShowNoDeviceFund();
      }

      return true;
    }

    public override bool Unset()
    {
      if (!base.Unset())
        return false;

      // The lookup is repeated here because Set keeps no reference to the Ytoon between calls.
      var ytoon = FindAnyObjectByType<Ytoon>();

      // Unsetting locks bring input again until the next trigger only when RabbitCatcher equals 3;
      // any other value leaves input as it is.
      if (ytoon != null && ytoon.RabbitCatcher == 3)
      {
        ytoon.BringInputEnabled = false;
        ytoon.onTrigger += () => ytoon.BringInputEnabled = true;
      }

      return true;
    }
  }

  public class MioPattern_Home_LivingRoom_Mopping : MioPattern
  {
    public override SpotID Spot => SpotID.Home_LivingRoom_Mopping;

    public override int Sector => 0;

    public override int SetPoint => 0;
  }

  public class MioPattern_Home_LivingRoom_Vacuum : MioPattern
  {
    public override SpotID Spot => SpotID.Home_LivingRoom_Vacuum;

    public override int Sector => 0;

    public override int SetPoint => 0;
  }

  public class MioPattern_Home_MioRoom : MioPattern
  {
    public override SpotID Spot => SpotID.Home_MioRoom;

    public override int Sector => 0;

    public override int SetPoint => 0;
  }

  public class MioPattern_Home_SecondFloor : MioPattern
  {
    public override SpotID Spot => SpotID.Home_SecondFloor;

    public override int Sector => 0;

    public override int SetPoint => 0;
  }

  public class MioPattern_Home_SecondFloor_Duster : MioPattern
  {
    public override SpotID Spot => SpotID.Home_SecondFloor_Duster;

    public override int Sector => 0;

    public override int SetPoint => 0;
  }

  public class MioPattern_Home_Shower : MioPattern
  {
    /// <summary>
    /// Shower is marked as a Speak pattern, and like the washer and kitchen spots it resets the
    /// sprite flip on both set and unset.
    /// </summary>
    public override CharacterPatternType Type => CharacterPatternType.Speak;

    public override SpotID Spot => SpotID.Home_Shower;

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

  public class MioPattern_Home_Sleep : MioPattern
  {
    /// <summary>
    /// Sleep-type pattern at the MioRoom sleep spot; it adds nothing beyond MioPattern's
    /// reparenting.
    /// </summary>
    public override CharacterPatternType Type => CharacterPatternType.Sleep;
    
    public override SpotID Spot => SpotID.Home_MioRoom_Sleep;

    public override int Sector => 0;

    public override int SetPoint => 0;
  }

  public class MioPattern_Home_Toilet : MioPattern
  {
    /// <summary>
    /// Toilet is marked Speak and has no extra set or unset steps.
    /// </summary>
    public override CharacterPatternType Type => CharacterPatternType.Speak;
    
    public override SpotID Spot => SpotID.Home_Toilet;

    public override int Sector => 0;

    public override int SetPoint => 0;
  }
}
