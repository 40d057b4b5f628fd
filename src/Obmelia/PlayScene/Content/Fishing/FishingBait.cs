/*
 * Animates the fishing bait and its ripple effect with DOTween and picks sprites and particle
 * effects for the current time of day. Every time-keyed lookup returns the first map entry whose
 * key is TimeID.UNDEFINED or the current custom TimeID, and throws when none matches. Init applies
 * the in-water sprite and re-applies it each time the OnChangedTime event fires. The animation
 * builders kill tweens on the bait renderer and the wave effect, set the starting sprites, then
 * return a sequence; all but ThrowAnimation use this object as id and loop without end, while
 * ThrowAnimation uses the transform as id and runs once.
 */
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Content.Fishing
{
    public partial class FishingBait : MonoBehaviour, IInitializable, ITimelyRefresh
    {
        [SerializeField] public SpriteRenderer _baitSpriteRenderer;

        [Space]
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _inWaterSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _floodSprites;

        [Space]
        [SerializeField] public SpriteRenderer _waveEffect;
        [SerializeField] public Animator _waveEffectAnimator;

        [SerializeField] public SerializedDictionary<TimeID, ParticleSystem> _baitWateringEffects;
        [SerializeField] public SerializedDictionary<TimeID, ParticleSystem> _fishWateringEffects;
        [SerializeField] public SerializedDictionary<TimeID, ParticleSystem> _catchEffects;

        [Space]
        [SerializeField] public AudioClip _throwAudioClip;
        [SerializeField] public AudioClip _pullAudioClip;
        [SerializeField] public AudioClip _baitTouchAudioClip;
        [SerializeField] public AudioClip _baitBiteAudioClip;
        [SerializeField] public AudioClip _fightAudioClip;
        [SerializeField] public AudioClip _catchAudioClip;

        public Sprite NormalSprite
        {
            get
            {
                // Entries are tested in the map's enumeration order, so if both an UNDEFINED entry
                // and one for the current time exist, whichever comes first wins. No match yields
                // a default pair with a null Value, which the "is not { }" pattern turns into the
                // exception, as does a matching entry whose sprite is null.
                if (_normalSprites.FirstOrDefault(data =>
                {
                    var currentTime = Managers.GameData.TimeInfoManager.GetNowCustomTimeID();

                    return data.Key == TimeID.UNDEFINED || data.Key == currentTime;
                }).Value is not { } sprite) throw new Exception($"{gameObject} has no sprite.");

                return sprite;
            }
        }

        public Sprite InWaterSprite
        {
            get
            {
                if (_inWaterSprites.FirstOrDefault(data =>
                {
                    var currentTime = Managers.GameData.TimeInfoManager.GetNowCustomTimeID();

                    return data.Key == TimeID.UNDEFINED || data.Key == currentTime;
                }).Value is not { } sprite) throw new Exception($"{gameObject} has no sprite.");

                return sprite;
            }
        }

        public Sprite FloodSprite
        {
            get
            {
                if (_floodSprites.FirstOrDefault(data =>
                {
                    var currentTime = Managers.GameData.TimeInfoManager.GetNowCustomTimeID();

                    return data.Key == TimeID.UNDEFINED || data.Key == currentTime;
                }).Value is not { } sprite) throw new Exception($"{gameObject} has no sprite.");

                return sprite;
            }
        }

        /// <summary>
        /// Uses the same lookup rule as the sprite properties, on the particle-effect maps.
        /// </summary>
        public ParticleSystem BaitWateringEffect
        {
            get
            {
                if (_baitWateringEffects.FirstOrDefault(data =>
                {
                    var currentTime = Managers.GameData.TimeInfoManager.GetNowCustomTimeID();

                    return data.Key == TimeID.UNDEFINED || data.Key == currentTime;
                }).Value is not { } sprite) throw new Exception($"{gameObject} has no sprite.");

                return sprite;
            }
        }

        public ParticleSystem FishWateringEffect
        {
            get
            {
                if (_fishWateringEffects.FirstOrDefault(data =>
                {
                    var currentTime = Managers.GameData.TimeInfoManager.GetNowCustomTimeID();

                    return data.Key == TimeID.UNDEFINED || data.Key == currentTime;
                }).Value is not { } sprite) throw new Exception($"{gameObject} has no sprite.");

                return sprite;
            }
        }

        public ParticleSystem CatchEffect
        {
            get
            {
                if (_catchEffects.FirstOrDefault(data =>
                {
                    var currentTime = Managers.GameData.TimeInfoManager.GetNowCustomTimeID();

                    return data.Key == TimeID.UNDEFINED || data.Key == currentTime;
                }).Value is not { } sprite) throw new Exception($"{gameObject} has no sprite.");

                return sprite;
            }
        }

        public void Init()
        {
            RefreshTimely();

            // Keeps the bait sprite in step with time-of-day changes without waiting for a timely
            // refresh.
            EventManager.AddEvent(EventTable.OnChangedTime, RefreshTimely);
        }

        public Sequence ThrowAnimation(Vector2 throwPosition)
        {
            var sequence = DOTween.Sequence();

            sequence.SetId(transform);

            // The int overload of Random.Range excludes the upper bound, so this is 1 or 2 and the
            // throw sound plays on roughly half the throws.
            int temp = Random.Range(1, 3);

            if (temp == 1)
            {
                Managers.AudioManager.PlayFXSound(_throwAudioClip);
            }

            Vector3 originalBaitSpriteLocalPosition = _baitSpriteRenderer.transform.localPosition;

            // Each update lerps from the current position by a growing fraction x, so the bait
            // closes in on throwPosition and lands exactly on it when x reaches 1 at 0.5 seconds.
            sequence.Append(DOTween.To(
                () => 0f,
                x => transform.position = Vector2.Lerp(transform.position, throwPosition, x),
                1f,
                0.5f)
            );

            // Lifts the sprite to a local (0, 25) while the bait travels; assigning a Vector2 also
            // sets local z to 0.
            sequence.Join(DOTween.To(
                () => 0f,
                x => _baitSpriteRenderer.transform.localPosition = Vector2.Lerp(_baitSpriteRenderer.transform.localPosition, new(0f, 25f), x),
                1f,
                0.5f)
            );

            // Puts the sprite back at its pre-throw offset once the arc ends and shows the
            // in-water sprite.
            sequence.AppendCallback(() =>
            {
                _baitSpriteRenderer.transform.localPosition = originalBaitSpriteLocalPosition;
                _baitSpriteRenderer.sprite = InWaterSprite;
            });
            
            return sequence;
        }

        public Sequence IdleAnimation()
        {
            var sequence = DOTween.Sequence();

            var waveEnterSprite = Resources.Load<Sprite>(AssetPath.WAVE_ENTER_SPRITE_PATH);

            sequence.SetId(this);
            sequence.SetLoops(-1);

            _waveEffect.DOKill();
            // Joined into an empty sequence, this fade starts at time 0: the ripple fades in over
            // 0 to 0.5 s, the 5 s wait follows, and at 5.5 to 6.0 s the bait rises while the
            // ripple alpha goes from 0 to 0.8.
            sequence.Join(DOTween.To(() => 0f, x =>
            {
                _waveEffect.material.SetColor("_Color", new(1f, 1f, 1f, x));
            }, 1f, 0.5f));

            _baitSpriteRenderer.DOKill();
            _baitSpriteRenderer.sprite = InWaterSprite;

            _waveEffect.sprite = waveEnterSprite;
            _waveEffectAnimator.enabled = false;

            // Captured when the sequence is built, so each loop starts its rise from this fixed
            // offset rather than from wherever the bait ended.
            Vector3 originalBaitLocalPosition = _baitSpriteRenderer.transform.localPosition;

            sequence.AppendInterval(5f);
            sequence.Append(DOTween.To(() => originalBaitLocalPosition, x =>
            {
                _baitSpriteRenderer.transform.localPosition = x;
            }, originalBaitLocalPosition + new Vector3(0.75f, 5f), 0.5f));
            sequence.Join(DOTween.To(() => 0f, x =>
            {
                _waveEffect.material.SetColor("_Color", new(255f / 255f, 255f / 255f, 255f / 255f, x));
            }, 0.8f, 0.5f));

            // Runs at the end of every loop, turning the wave animator back on after the tweened
            // fade.
            sequence.onStepComplete += () =>
            {
                _waveEffectAnimator.enabled = true;
            };

            return sequence;
        }

        public Sequence PullAnimation()
        {
            var sequence = DOTween.Sequence();
            // Captured once; the pull sound is skipped whenever the FX source is already playing.
            AudioSource audioSource = Managers.AudioManager._fxAudioSource;

            var waveExitingSprite = Resources.Load<Sprite>(AssetPath.WAVE_EXIT_SPRITE_PATH);

            sequence.SetId(this);
            sequence.SetLoops(-1);

            _waveEffect.DOKill();
            sequence.Join(DOTween.To(() => 0f, x =>
            {
                _waveEffect.material.SetColor("_Color", new(1f, 1f, 1f, x));
            }, 1f, 0.5f));

            _baitSpriteRenderer.DOKill();
            _baitSpriteRenderer.sprite = InWaterSprite;

            _waveEffect.sprite = waveExitingSprite;
            _waveEffectAnimator.enabled = false;

            Vector3 originalBaitSpriteLocalPosition = _baitSpriteRenderer.transform.localPosition;

            sequence.AppendCallback(() =>
            {
                if (audioSource.isPlaying == false)
                {
                    Managers.AudioManager.PlayFXSound(_pullAudioClip);
                }
            });
            sequence.AppendInterval(0f);
            // After the 0.5 s fade-in, the bait moves up by (-1.1, 30) while the ripple fades out,
            // then the sprite is cleared. The in-water sprite is set only while building the
            // sequence, so on later loops the bait stays hidden.
            sequence.Append(DOTween.To(() => originalBaitSpriteLocalPosition, x =>
            {
                _baitSpriteRenderer.transform.localPosition = x;
            }, originalBaitSpriteLocalPosition + new Vector3(-1.1f, 30f), 0.5f));
            sequence.Join(DOTween.To(() => 1f, x =>
            {
                _waveEffect.material.SetColor("_Color", new(255f / 255f, 255f / 255f, 255f / 255f, x));
            }, 0f, 0.5f));
            sequence.AppendCallback(() =>
            {
                _baitSpriteRenderer.sprite = null;
            });
            
            return sequence;
        }

        public Sequence CatchAnimation(IFishObject fightFish)
        {
            var sequence = DOTween.Sequence();
            var waveFighterSprite = Resources.Load<Sprite>(AssetPath.WAVE_FIGHTER_SPRITE_PATH);

            sequence.SetId(this);
            sequence.SetLoops(-1);

            _waveEffect.DOKill();
            sequence.Join(DOTween.To(() => 0f, x =>
            {
                _waveEffect.material.SetColor("_Color", new(1f, 1f, 1f, x));
            }, 1f, 0.5f));
            // Also joined at time 0, so the bait's return to its local origin runs alongside the
            // ripple fade-in.
            sequence.Join(CreateBaitReturnSequence());

            _baitSpriteRenderer.DOKill();
            _baitSpriteRenderer.sprite = InWaterSprite;

            _waveEffect.sprite = waveFighterSprite;
            _waveEffectAnimator.enabled = false;

            Vector3 originalBaitSpritePosition = _baitSpriteRenderer.transform.position;
            Vector3 originalBaitSpriteLocalPosition = _baitSpriteRenderer.transform.localPosition;

            sequence.Append(DOTween.To(() => originalBaitSpriteLocalPosition, x =>
            {
                _baitSpriteRenderer.transform.localPosition = x;
            }, originalBaitSpriteLocalPosition + new Vector3(1f, 1f), 1f));
            sequence.AppendInterval(2f);
            sequence.Append(DOTween.To(() => originalBaitSpriteLocalPosition, x =>
            {
                _baitSpriteRenderer.transform.localPosition = x;
            }, originalBaitSpriteLocalPosition + new Vector3(-0.5f, 30f), 0.5f));
            sequence.Join(DOTween.To(() => originalBaitSpritePosition, x =>
            {
                _baitSpriteRenderer.transform.position = x;
            }, originalBaitSpritePosition + new Vector3(-0.5f, 30f), 0.5f));
            sequence.Join(DOTween.To(() => 1f, x =>
            {
                _waveEffect.material.SetColor("_Color", new(255f / 255f, 255f / 255f, 255f / 255f, x));
            }, 0f, 0.5f));
            sequence.AppendCallback(() =>
            {
                _baitSpriteRenderer.sprite = null;
                _waveEffectAnimator.enabled = false;
            });
            // Join places the fish's hood animation at the start of the last appended item, the
            // callback, so it begins as the bait sprite is cleared.
            sequence.Join(fightFish.StartHoodAnimation());

            return sequence;
        }

        public Sequence TouchAnimation()
        {
            var sequence = DOTween.Sequence();
            AudioSource audioSource = Managers.AudioManager._fxAudioSource;

            var waveFighterSprite = Resources.Load<Sprite>(AssetPath.WAVE_FIGHTER_SPRITE_PATH);

            sequence.SetId(this);
            sequence.SetLoops(-1);

            _waveEffect.DOKill();
            sequence.Join(DOTween.To(() => 0f, x =>
            {
                _waveEffect.material.SetColor("_Color", new(1f, 1f, 1f, x));
            }, 1f, 0.5f));

            _baitSpriteRenderer.DOKill();
            _baitSpriteRenderer.sprite = InWaterSprite;

            _waveEffect.sprite = waveFighterSprite;
            _waveEffectAnimator.enabled = false;

            Vector3 originalBaitLocalPosition = _baitSpriteRenderer.transform.localPosition;

            // At 0.5 s the bait dips by (10, -10) in 0.1 s, then the touch sound plays unless the
            // FX source is busy.
            sequence.Append(DOTween.To(() => originalBaitLocalPosition, x =>
            {
                _baitSpriteRenderer.transform.localPosition = x;
            }, originalBaitLocalPosition + new Vector3(10f, -10f), 0.1f));
            sequence.AppendCallback(() =>
            {
                if (audioSource.isPlaying == false)
                {
                    Managers.AudioManager.PlayFXSound(_baitTouchAudioClip);
                }
            });
            // This tween also starts from the captured offset, so the bait snaps back before
            // moving to (10, -5) as the ripple rises to 0.8 alpha.
            sequence.Append(DOTween.To(() => originalBaitLocalPosition, x =>
            {
                _baitSpriteRenderer.transform.localPosition = x;
            }, originalBaitLocalPosition + new Vector3(10f, -5f), 0.1f));
            sequence.Join(DOTween.To(() => 0f, x =>
            {
                _waveEffect.material.SetColor("_Color", new(255f / 255f, 255f / 255f, 255f / 255f, x));
            }, 0.8f, 0.5f));
            sequence.AppendCallback(() =>
            {
                BaitWateringEffect.Stop();
            });
            sequence.AppendInterval(0.2f);
            // After a 0.2 s pause the bait returns to its offset while the ripple's colour
            // channels and alpha drop from 1 to 0 together; the last callback leaves it white and
            // fully transparent.
            sequence.Append(DOTween.To(() => originalBaitLocalPosition, x =>
            {
                _baitSpriteRenderer.transform.localPosition = x;
            }, originalBaitLocalPosition, 0.1f));
            sequence.Join(DOTween.To(() => 255f / 255f, x =>
            {
                _waveEffect.material.SetColor("_Color", new(x, x, x, x));
            }, 0f, 0.1f));
            sequence.AppendCallback(() =>
            {
                _waveEffect.material.SetColor("_Color", new(1f, 1f, 1f, 0f));
            });

            return sequence;
        }

        public Sequence FightAnimation()
        {
            var sequence = DOTween.Sequence();
            var waveFighterSprite = Resources.Load<Sprite>(AssetPath.WAVE_FIGHTER_SPRITE_PATH);

            sequence.SetId(this);
            sequence.SetLoops(-1);

            _waveEffect.DOKill();

            // 파문 생성, 미끼 제자리로
            sequence.Join(DOTween.To(() => 0f, x =>
            {
                _waveEffect.material.SetColor("_Color", new(1f, 1f, 1f, x));
            }, 1f, 0.5f));

            _baitSpriteRenderer.DOKill();
            _baitSpriteRenderer.sprite = InWaterSprite;
            _waveEffect.sprite = waveFighterSprite;
            _waveEffectAnimator.enabled = false;

            Vector3 originalBaitSpriteLocalPosition = _baitSpriteRenderer.transform.localPosition;
            var originalBaitSpriteLocalPosition2 = _baitSpriteRenderer.transform.localPosition;
            // These locals are captured by the callback and persist across loops. fightRange drops
            // by 0.25 each loop, from 9.75 down to 5, then climbs back to 10, and so on.
            bool isIncreasingRange = false;
            float fightRange = 10f;
            sequence.AppendCallback(() =>
            {
                if (isIncreasingRange == false)
                {
                    fightRange -= 0.25f;
                }
                else
                {
                    fightRange += 0.25f;
                }

                if (fightRange <= 5f)
                {
                    isIncreasingRange = true;
                }
                if (fightRange >= 10f)
                {
                    isIncreasingRange = false;
                }

                // Offsets the bait down-left by (x, sqrt x), e.g. x = 4 gives y = 2 and a position
                // of the original minus (4, 2).
                var x = Random.Range(0f, fightRange);
                var y = Mathf.Sqrt(x);

                _baitSpriteRenderer.transform.localPosition = originalBaitSpriteLocalPosition - new Vector3(x, y);
            });
            sequence.AppendInterval(2f);
            // After the 2 s hold the bait jumps back to the original offset and slides by (-10,
            // -5) while the ripple fades out. As in PullAnimation, the sprite is cleared and is
            // not restored on later loops.
            sequence.Append(DOTween.To(() => originalBaitSpriteLocalPosition2, x =>
            {
                _baitSpriteRenderer.transform.localPosition = x;
            }, originalBaitSpriteLocalPosition2 + new Vector3(-10f, -5f), 0.5f));
            sequence.Join(DOTween.To(() => 1f, x =>
            {
                _waveEffect.material.SetColor("_Color", new(255f / 255f, 255f / 255f, 255f / 255f, x));
            }, 0f, 0.5f));
            sequence.AppendCallback(() =>
            {
                _baitSpriteRenderer.sprite = null;
                _waveEffectAnimator.enabled = false;
            });

            return sequence;
        }

        public void RefreshTimely()
        {
            _baitSpriteRenderer.sprite = InWaterSprite;
        }

        public static float GetAngle(Vector3 from, Vector3 to)
        {
            // Returns degrees in the range -180 to 180 measured from the +x axis, e.g. from (0, 0)
            // to (0, 1) gives 90; equal points give 0.
            var dir = to - from;

            return Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        }

        public Sequence CreateBaitReturnSequence()
        {
            Sequence sequence = DOTween.Sequence();

            sequence.SetId(this);
            sequence.SetLoops(-1);

            // Lerps the sprite toward local (0, 0, 0) over 1 s, then waits 1 s, and repeats
            // without end.
            sequence.Append(DOTween.To(
                () => 0f,
                x => _baitSpriteRenderer.transform.localPosition = Vector3.Lerp(_baitSpriteRenderer.transform.localPosition, new(0f, 0f), x),
                1f,
                1f)
            );
            sequence.AppendInterval(1f);

            return sequence;
        }

        public void ResetBait()
        {
            // DOKill on a component stops tweens whose target or id is that component. Sequences
            // from this class use this object or its transform as id, so they are not stopped
            // here.
            _baitSpriteRenderer.DOKill();
            _baitSpriteRenderer.sprite = InWaterSprite;
            _waveEffect.DOKill();
        }

        public void ShowCatchWave()
        {
            var waveSprite = Resources.Load<Sprite>(AssetPath.WAVE_SPRITES_PATH);

            _waveEffect.sprite = waveSprite;
            _waveEffectAnimator.enabled = true;

            // PlayBGM takes a name, so the catch clip is passed by its name.
            Managers.AudioManager.PlayBGM(_catchAudioClip.name);

            _baitSpriteRenderer.sprite = InWaterSprite;
        }
    }
}
