/*
 * A meteor mini-game. Ready resets the state, pairs each meteor with the path at the same index
 * and launches three meteors on random free paths. ExplodeMeteor hides a meteor, frees its path
 * and launches a random one a second later. Update, added as a listener on the background, shows
 * the alien three seconds after Ready; hits within five seconds end the game, and otherwise the
 * player dies. PreparePathDatas and AliveMeteors both depend on _meteors and _paths being
 * index-aligned.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.MiniGame.UFO
{
    public partial class UFO : MiniGameBase
    {
        //===========================================================
        //              BIND PROPERTIES IN INSPECTOR
        //===========================================================
        [Space]
        [SerializeField] public List<Meteor> _meteors;
        /// <summary>
        /// Entry i belongs to _meteors[i]; Ready reads _paths[i] for every meteor, so this list
        /// needs at least as many entries.
        /// </summary>
        [SerializeField] public List<MeteorPathData> _paths;
        [SerializeField] public ParticleSystem _explodeParticle;
        
        [Space]
        [SerializeField] public Alien _alien;
        [SerializeField] public List<Transform> _alienPoints;
        
        [Space]
        [SerializeField] public AudioClip _meteorExplodeAudioClip;
        [SerializeField] public AudioClip _alienAttackAudioClip;

        //===========================================================
        //                   PRIVATE PROPERTIES
        //===========================================================
        public readonly List<Meteor> AliveMeteors = new();
        /// <summary>
        /// Paths with no active meteor; RandomMeteor only draws from these.
        /// </summary>
        public readonly List<MeteorPathData> PreparePathDatas = new();

        /// <summary>
        /// Set before the alien's async action starts and cleared when the alien is defeated, which
        /// makes that action exit instead of killing the player.
        /// </summary>
        public bool _isAlienShowing;
        /// <summary>
        /// Time.time after which Update shows the alien; set three seconds ahead in Ready and after
        /// a defeat.
        /// </summary>
        public float _nextAlienMoveTime;
        
        //===========================================================
        //                    PUBLIC PROPERTIES
        //===========================================================
        public override string Name => "운석 폭파";
        public override MiniGameType Type => MiniGameType.UFO;
        public override string GuideText => "드래그하여 운석을 파괴해 주세요.";


        //===========================================================
        //                    PUBLIC MEHTODS
        //===========================================================
        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
        }

        public override async UniTask Ready()
        {
            
            await base.Ready();
            
            // Waits until the game is showing before resetting anything.
            await UniTask.WaitUntil(() => _isShowing);
            
            AliveMeteors.Clear();
            PreparePathDatas.Clear();
            _alien.Init(2);

            foreach (var alienPoint in _alienPoints)
            {
                alienPoint.gameObject.SetActive(false);
            }

            _isAlienShowing =  false;
            _nextAlienMoveTime = Time.time + 3f;

            // Every meteor is first deactivated and its path is marked free, so all paths start
            // available.
            for (var i = 0; i < _meteors.Count; i++)
            {
                _meteors[i].Init(this);
                _meteors[i].Init(false);
                
                PreparePathDatas.Add(_paths[i]);
            }

            // Each launch removes its path, so no meteor is picked twice; with five paths the free
            // count goes 5, 4, 3, 2.
            for (var i = 0; i < 3; i++)
            {
                var randomMeteor = RandomMeteor();
                randomMeteor.Init(true);
                
                AliveMeteors.Add(randomMeteor);
                PreparePathDatas.Remove(_paths[_meteors.IndexOf(randomMeteor)]);
            }
            
            //외계인 연출은 이 미니게임에만 있습니다.
            _miniGameManager._bg.AddListener(Update);
            GuidePanelShow();
        }

        public void Update()
        {
            // Nothing runs unless the game is showing and the stage is in Bgm.
            if (IsShowing == false || _miniGameManager.FsmInStage(StageState.Bgm) == false)
                return;

            // Raising the flag here stops later frames from starting a second alien action.
            if (_isAlienShowing == false && Time.time > _nextAlienMoveTime)
            {
                _isAlienShowing = true;
                AttackAlienAseyncAction().Forget();
            }
        }

        public void ExplodeMeteor(Meteor meteor)
        {
            AudioManager.Ins.SFXPlay("meteor_explosion", _meteorExplodeAudioClip);
            
            meteor._image.gameObject.SetActive(false);
            AliveMeteors.Remove(meteor);
            
            // The Contains check keeps the free list free of duplicates.
            var meteorPath = _paths[_meteors.IndexOf(meteor)];
            if (PreparePathDatas.Contains(meteorPath) == false)
                PreparePathDatas.Add(meteorPath);
            
            //운석 폭발 이펙트
            var particle = Instantiate(_explodeParticle, _miniGameManager._effectCanvasRT);
            // Places the effect at the meteor image's world position on the effect canvas.
            particle.transform.position = ((RectTransform)meteor._image.transform).position;
            particle.gameObject.SetActive(true);
            particle.Play();
            
            //가능한 경로 중 비활성화 되어있는 운석만 만들어질 수 있다
            EnableMeteorAsyncAction().Forget();
        }
        
        public void AttackAlien(Alien alien)
        {
            if (PlayerContents.Ins.IsLive == false)
                return;
            
            //외계인 처치
            if (_alien.HP <= 1)
            {
                _isAlienShowing = false;
                
                _nextAlienMoveTime = Time.time + 3f;
            
                alien._animator.gameObject.SetActive(false);
                AudioManager.Ins.SFXPlay("ufo_alien_attack", _alienAttackAudioClip);
                
                SetCapability(false);
                EndMiniGame();
                return;
            }
            
            // HP only drops on hits that do not defeat the alien.
            _alien.HP -= 1;
        }

        // A second after a meteor is gone, the meteor of a free path is picked and launched.
        private async UniTask EnableMeteorAsyncAction()
        {
            //1초 뒤에 운석 활성화
            await UniTask.WaitForSeconds(1f);
            
            //경로 1개 뽑기
            var randomMeteor = RandomMeteor();
            randomMeteor.Init(true);
            
            AliveMeteors.Add(randomMeteor);
            // The chosen path is removed so it cannot be drawn again while its meteor is active.
            PreparePathDatas.Remove(randomMeteor._ufo._paths[_meteors.IndexOf(randomMeteor)]);
        }

        private Meteor RandomMeteor()
        {
            // The integer Random.Range excludes the upper bound, so any free index can be drawn.
            var index = Random.Range(0, PreparePathDatas.Count);
            var currentIndexPathData = PreparePathDatas[index];
            // Maps the path back to its meteor through the shared index; removing the path from
            // the free list is left to the caller.
            var randomMeteor = _meteors[_paths.IndexOf(currentIndexPathData)];

            randomMeteor._image.gameObject.SetActive(true);
            randomMeteor.Init(currentIndexPathData);
            
            return randomMeteor;
        }



        private async UniTaskVoid AttackAlienAseyncAction()
        {
            AudioManager.Ins.SFXPlay("ufo_alien_attack", _alienAttackAudioClip);
            
            _alien._animator.gameObject.SetActive(true);
            
            await UniTask.WaitForSeconds(5f);
            // If the stage left Bgm or the alien was defeated during the wait, the alien is only
            // hidden.
            if (_miniGameManager.FsmInStage(StageState.Bgm) == false || _isAlienShowing == false)
            {
                _alien._animator.gameObject.SetActive(false);
                return;
            }
            
            AudioManager.Ins.SFXStop("ufo_alien_attack");
            
            // Otherwise the alien survived the five seconds, so the player dies and the game ends.
            Die();
            EndMiniGame();
        }
    }
}
