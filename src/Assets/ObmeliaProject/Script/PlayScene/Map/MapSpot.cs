/*
 * Drives one clickable spot on a map: its sprite, collider, interact bubble and alarm follow saved
 * play data and the current time slot. Init records the spot ID and runs ApplyPlayData, which
 * works through spot-specific unlock rules in order. Highlight, Unhighlight and RefreshTimely then
 * pick sprites from the same state. A second swap renderer overlays another spot's sprite:
 * CreateShowSwapSpriteFadeSequence fades it in during a town move, PlayUnlockAnimation flashes it
 * to reveal the highlight sprite, and ReSetSwap clears it when a stored swap tween has to stop.
 */
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene
{
   public partial class MapSpot : MovePoint, IInitializable<SpotID>, IPlayDataApply, ITimelyRefresh
   {
       [SerializeField] public SpriteRenderer _swapSpriteRenderer;
       [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
       [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;
       [SerializeField] public SerializedDictionary<TimeID, Sprite> _lockSprites;

       [Space]
       [SerializeField] public InteractBubble _bubble;

       /// <summary>
       /// When set, ApplyPlayData turns the alarm on for a spot whose data is true, except in time
       /// slots 0 and 5.
       /// </summary>
       public bool _showAlarm;
       public bool _interactable;
       /// <summary>
       /// Swap tween owned by this spot; ReSetSwap kills it and resets the swap renderer only when
       /// it is non-null.
       /// </summary>
       public Sequence _swapSequence;
       public SpotID _spot;

       /// <summary>
       /// Every assignment calls the bubble's Show or Hide, including assignments that a later rule
       /// in ApplyPlayData overwrites in the same pass.
       /// </summary>
       public override bool Interactable
       {
           get => _interactable;
           set
           {
               _interactable = value;
               if (_interactable)
               {
                   _bubble.Show();
               }
               else
               {
                   _bubble.Hide();
               }
           }
       }

       /// <summary>
       /// Each sprite table is keyed by even time slots only. An odd slot falls back to the one
       /// before it, so slot 3 reads key 2 and slot 4 reads key 4.
       /// </summary>
       public Sprite NormalSprite => _normalSprites[
           (int)Time.current % 2 == 0 ? Time.current : Time.current - 1];

       public Sprite HighlightSprite => _highlightSprites[
           (int)Time.current % 2 == 0 ? Time.current : Time.current - 1];

       public Sprite LockSprite => _lockSprites[
           (int)Time.current % 2 == 0 ? Time.current : Time.current - 1];

       /// <summary>
       /// An interactable spot shows the highlight sprite. Otherwise a spot whose play data is true
       /// shows the normal sprite, and any other spot shows the lock sprite. The cast requires this
       /// spot's data to be stored as a bool.
       /// </summary>
       public Sprite Sprite =>
          _interactable ? HighlightSprite
               : (bool)Data.Get(_spot) ? NormalSprite
               : LockSprite;

       /// <summary>
       /// In slots 0 and 5, entry is open only if the spot's data is true; in every other slot it
       /// is open regardless of that data. In all cases entry also needs either no _lockHate or a
       /// true Fate entry for it.
       /// </summary>
       public bool CanEnter =>
           ((int)Time.current is not 0 and not 5 || Data.Get(_spot) is true)
           && (_lockHate is null || (bool)Data.Get(_lockHate, EnumGroup.Fate));

       /// <summary>
       /// The ID is written to both the spot info and _spot before ApplyPlayData runs, because
       /// ApplyPlayData reads _spot throughout.
       /// </summary>
       public void Init(SpotID spot)
       {
           _spotInfo._spotID = spot;
           _spot = spot;
           gameObject.name = $"{spot}";

           ApplyPlayData();
       }

       /// <summary>
       /// Rules run top to bottom, and later ones overwrite the Interactable and collider states
       /// set by earlier ones, so the order of the checks is part of the behaviour. Nothing resets
       /// the collider first; it keeps its prior state unless a rule changes it.
       /// </summary>
       public void ApplyPlayData()
       {
           _spriteRenderer.sprite = Sprite;

           if (Data.Get(_spot) is true)
           {
               _collider.enabled = true;

               if ((int)Time.current is not 0 and not 5 && _showAlarm)
               {
                   SetAlarm(true);
               }
           }

           // With no lock, or with an unlocked Fate entry, the collider is enabled and the spot
           // becomes interactable. town_stop is the exception: it stays non-interactable once
           // Give_Autographed_Picture is true.
           if (_lockHate is null || (bool)Data.Get(_lockHate, EnumGroup.Fate))
           {
               _collider.enabled = true;

               Interactable = this is not { _spot: SpotID.town_stop } || !MainStoryLoad.Give_Autographed_Picture;
           }

           if (_spot is SpotID.town_stop_2 && Data.Get(SpotID.town_stop) is true)
           {
               Interactable = true;
           }

           // These story locations stay non-interactable until their own data is true or
           // Give_Autographed_Picture is set.
           if (_spot is SpotID.town_hotel or SpotID.town_hospital or SpotID.cafe or SpotID.bookstore or SpotID.think_head or SpotID.hotel or SpotID.hospital
               && !(bool)Data.Get(_spot)
               && !MainStoryLoad.Give_Autographed_Picture)
           {
               Interactable = false;
           }

           if (this is { _spot: SpotID.deep_forest_sanctuary } && !(bool)Data.Get(ItemID.Necklace))
           {
               Interactable = false;
           }

           // sanctuary_2 opens once the first sanctuary's data is true. The first and third
           // sanctuary spots are otherwise forced off here, and only the next check can turn the
           // third back on.
           if (_spot is SpotID.deep_forest_sanctuary_2 && Data.Get(SpotID.deep_forest_sanctuary) is true)
           {
               Interactable = true;
           }
           else if (_spot is SpotID.deep_forest_sanctuary or SpotID.deep_forest_sanctuary_3)
           {
               Interactable = false;
           }

           // Anything other than an explicit false from either entry counts, so only a false
           // juniper or butterflyCircle value keeps sanctuary_3 closed.
           if (_spot is SpotID.deep_forest_sanctuary_3 && Data.Get(SpotID.juniper) is not false
                                                       && Data.Get(ItemID.butterflyCircle) is not false)
           {
               Interactable = true;
           }

           // Unless the Twigs entry is true, the three taoist spots lose their collider.
           if (this is { _spot: SpotID.taoistTemple or SpotID.taoist or SpotID.taoist_critique } && Data.Get(ItemID.Twigs) is not true)
           {
               _collider.enabled = false;
           }

           if (this is { _spot: SpotID.taoistTemple } && Data.Get(SpotID.taoist) is true)
           {
               Interactable = false;
           }

           if (this is { _spot: SpotID.taoist or SpotID.taoist_critique })
           {
               if (Data.Get(ItemID.Twigs) is true)
               {
                   Interactable = Data.Get(_spot) is false;

                   Interactable = !MainStoryLoad.Cursed;
               }
           }

           if (this is { _spot: SpotID.taoist_critique } && Data.Get(SpotID.taoist_critique) is true)
           {
               Interactable = false;
           }

           if (this is { _spot: SpotID.the_old_tree_wraith_tranquility or SpotID.The_Old_Tree_Wraith_mischief } && Data.Get(SpotID.Forsythia_2) is not true)
           {
               _collider.enabled = false;
           }

           if (this is { _spot: SpotID.heart_of_hate } && Data.Get(MainStoryLoad.Cursed) is true && Data.Get(ItemID.Book_andBagH) is not true)
           {
               Interactable = false;
           }

           // These forest spots need their own data to be true, or their collider is turned off.
           if (this is { _spot: SpotID.forest_rest or SpotID.the_old_tree_messy or SpotID.depths_of_the_forest or SpotID.spring } && !(bool)Data.Get(_spot))
           {
               _collider.enabled = false;
           }

           if (this is { _spot: SpotID.thick_fog } && Data.Get(SpotID.thick_fog) is false)
           {
               _collider.enabled = false;
           }

           if (this is { _spot: SpotID.hate_forest } && Data.Get(SpotID.hate_forest) is false)
           {
               _collider.enabled = false;
           }

           if (this is { _spot: SpotID.hate_forest_2 } && Data.Get(SpotID.hate_forest_2) is false)
           {
               _collider.enabled = false;
           }

           // A true thick_fog entry re-enables both hate_forest colliders, overriding the two
           // checks just above.
           if (_spot is SpotID.hate_forest or SpotID.hate_forest_2)
           {
               if (Data.Get(SpotID.thick_fog) is true)
               {
                   _collider.enabled = true;
               }
           }

           // The duck collider is on when exactly one of Whistle and duck is true, and off when
           // both are false or both are true. Values that are neither leave it unchanged.
           if (this is { _spot: SpotID.duck })
           {
               if (Data.Get(ItemID.Whistle) is false && Data.Get(SpotID.duck) is false)
               {
                   _collider.enabled = false;
               }
               else if (Data.Get(ItemID.Whistle) is true && Data.Get(SpotID.duck) is false)
               {
                   _collider.enabled = true;
               }
               else if (Data.Get(ItemID.Whistle) is false && Data.Get(SpotID.duck) is true)
               {
                   _collider.enabled = true;
               }
               else if (Data.Get(ItemID.Whistle) is true && Data.Get(SpotID.duck) is true)
               {
                   _collider.enabled = false;
               }
           }

           // forest_rest_the_deep follows the Necklace entry alone, overriding any earlier rule
           // that touched its collider.
           if (_spot is SpotID.forest_rest_the_deep && Data.Get(ItemID.Necklace) is true)
           {
               _collider.enabled = true;
           }
           else if (_spot is SpotID.forest_rest_the_deep)
           {
               _collider.enabled = false;
           }

           // The J spots lose their collider in time slots 2 and 3 unless the Necklace entry is
           // true.
           if (this is { _spot: SpotID.J1 or SpotID.J2 or SpotID.J3 or SpotID.J4 or SpotID.J5 or SpotID.J6 or SpotID.J7 or SpotID.J8 or SpotID.J9 or SpotID.J10 or SpotID.J11 or SpotID.J12 or SpotID.J13 or SpotID.J14 or SpotID.J15 })
           {
               if ((int)Time.current is 2 or 3 && Data.Get(ItemID.Necklace) is not true)
               {
                   _collider.enabled = false;
               }
           }
       }

       /// <summary>
       /// Shows the highlight sprite. When there are linked spots, it also tints the swap renderer
       /// with the colour of the spot GetSwapTo returns, using that spot's renderer alpha.
       /// </summary>
       public override void Highlight()
       {
           _spriteRenderer.sprite = HighlightSprite;

           ReSetSwap();
           if (_mapSpots is { Count: not 0 })
           {
               var swapTo = GetSwapTo();
               _swapSpriteRenderer.color = new Color(swapTo.color.r, swapTo.color.g, swapTo.color.b,
                   swapTo._spriteRenderer.color.a);
               if (_swapSequence is null)
               {
                   // In an odd slot the swap renderer sits at sorting order 0 and shows the target
                   // spot's current sprite. In an even slot it moves to order 5 and takes the
                   // highlight sprite of the last linked spot whose data is true; the ternary
                   // inside this branch always sees an even slot.
                   if ((int)Time.current % 2 is not 0)
                   {
                       _swapSpriteRenderer.sortingOrder = 0;
                       _swapSpriteRenderer.sprite = swapTo.Sprite;
                   }
                   else
                   {
                       _swapSpriteRenderer.sortingOrder = 5;
                       foreach (var spot in _mapSpots.Values)
                       {
                           if (spot is null)
                           {
                               continue;
                           }

                           // The cast assumes each linked spot's data is a bool.
                           var hasHate = (bool)Data.Get(spot._spot);
                           if (hasHate)
                           {
                               _swapSpriteRenderer.sprite = ((int)Time.current % 2 == 0 ? spot.HighlightSprite : spot.NormalSprite);
                           }
                       }
                   }
               }
           }
       }

       public override void Unhighlight()
       {
           _spriteRenderer.sprite = Sprite;

           ReSetSwap();
       }

       /// <summary>
       /// The alert object is activated before its animator plays Alert_Breath; turning the alarm
       /// off only deactivates the object.
       /// </summary>
       public void SetAlarm(bool isActive)
       {
           if (isActive)
           {
               _alert.gameObject.SetActive(true);
               _alert._animator.Play("Alert_Breath");
           }
           else
           {
               _alert.gameObject.SetActive(false);
           }
       }

       public void PlayUnlockAnimation()
       {
           // Runs for 0.5 s: hide the alert, show the swap renderer at alpha 0, fade it in over
           // 0.25 s, switch the main sprite to the highlight sprite while it is covered, fade out
           // over 0.25 s, then disable the renderer. SetLink kills the tween if this GameObject is
           // destroyed. The sequence is not stored, so ReSetSwap does not stop it.
           var sequence = DOTween.Sequence();

           sequence.AppendCallback(() =>
           {
               _alert.gameObject.SetActive(false);

               _swapSpriteRenderer.enabled = true;
               _swapSpriteRenderer.color = new Color(_swapSpriteRenderer.color.r, _swapSpriteRenderer.color.g,
                   _swapSpriteRenderer.color.b, 0.0f);
           });
           sequence.Append(_swapSpriteRenderer.DOFade(1.0f, 0.25f));
           sequence.AppendCallback(() =>
           {
               _spriteRenderer.sprite = HighlightSprite;
           });
           sequence.Append(_swapSpriteRenderer.DOFade(0.0f, 0.25f));
           sequence.AppendCallback(() =>
           {
               _swapSpriteRenderer.enabled = false;
           });

           sequence.SetLink(gameObject);
       }

       /// <summary>
       /// Resyncs the swap tint with the target spot, then reapplies the state sprite for the
       /// current time slot.
       /// </summary>
       public void RefreshTimely()
       {
           if (_mapSpots is { Count: not 0 })
           {
               var swapTo = GetSwapTo();
               _swapSpriteRenderer.color = new Color(swapTo.color.r, swapTo.color.g, swapTo.color.b,
                   swapTo._spriteRenderer.color.a);
           }
           _spriteRenderer.sprite = Sprite;
       }

       /// <summary>
       /// Returns null when GetSwapTo has no target. Sorting order and sprite are chosen inside the
       /// callback, so they follow the time slot at the moment the sequence starts playing. An even
       /// slot puts the target's highlight sprite at order 0, and an odd slot puts its normal
       /// sprite at order 5. The fade starts from the renderer's current alpha.
       /// </summary>
       public Sequence CreateShowSwapSpriteFadeSequence(float duration)
       {
           var swapTo = GetSwapTo();
           if (swapTo is not null)
           {
               var sequence = DOTween.Sequence();

               sequence.AppendCallback(() =>
               {
                   _swapSpriteRenderer.sortingOrder = (int)Time.current % 2 == 0 ? 0 : 5;
                   _swapSpriteRenderer.sprite = (int)Time.current % 2 == 0 ? swapTo.HighlightSprite : swapTo.NormalSprite;
               });
               sequence.Append(_swapSpriteRenderer.DOFade(1.0f, duration));

               return sequence;
           }

           return null;
       }

       /// <summary>
       /// Acts only when _swapSequence is set: it kills that tween, makes the swap renderer
       /// transparent and returns it to sorting order 0.
       /// </summary>
       public void ReSetSwap()
       {
           if (_swapSequence is not null)
           {
               _swapSequence.Kill();
               _swapSequence = null;

               _swapSpriteRenderer.color = new Color(_swapSpriteRenderer.color.r, _swapSpriteRenderer.color.g,
                   _swapSpriteRenderer.color.b, 0.0f);
               _swapSpriteRenderer.sortingOrder = 0;
           }
       }
   }
}
