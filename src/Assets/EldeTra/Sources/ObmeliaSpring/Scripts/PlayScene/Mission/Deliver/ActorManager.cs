/*
 * Keeps one Actor per character and counts how many times each one has been placed. CreateActor
 * destroys any existing actor for that character before building a new GameObject. Each GetActor
 * overload returns the stored actor while it is still alive, and the spot overload also needs it
 * to stand at the asked spot; otherwise the overload creates a new actor, which raises the count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // The characters the missions place in the spots; each play scene has its own (GameSystem)
    public class ActorManager
    {
        public static ActorManager instance => GameSystem.Instance.Actors;

        readonly Dictionary<CharacterID, Actor> _actors = new();
        readonly Dictionary<CharacterID, int> _created = new();

        public IReadOnlyDictionary<CharacterID, Actor> Actors => _actors;

        // Times the character has been placed (met) in this play
        public int CreatedCount(CharacterID characterID) => _created.GetValueOrDefault(characterID);

        public Actor CreateActor(CharacterID characterID, SpotID spotID, bool hidden = false, ModelDirection direction = ModelDirection.Left, bool idle = true)
        {
            // Deleting first keeps a single actor per character; skipping it would leave the old
            // GameObject in the scene with nothing referencing it.
            DeleteActor(characterID);
            var actor = new GameObject($"Actor.{characterID}").AddComponent<Actor>();
            actor.CharacterID = characterID;
            actor.SpotID = spotID;
            actor.gameObject.SetActive(!hidden);
            if (idle) actor.animation.SetAnimation(direction, AnimationName.idle, true);
            _actors[characterID] = actor;
            // Counts every placement, including the re-creations GetActor makes. Placing Rokki
            // twice gives 2, which RokkiPlayerTalk.Count reads.
            _created[characterID] = CreatedCount(characterID) + 1;
            return actor;
        }

        // The character's actor, placed at the player's spot when it isn't standing anywhere yet
        public Actor GetActor(CharacterID characterID) =>
            _actors.TryGetValue(characterID, out var actor) && actor != null ? actor
                : CreateActor(characterID, SpotManager.Instance != null ? SpotManager.Instance.CurrentSpot : SpotID.None);

        public Actor GetActor(CharacterID characterID, GlobalSpotID spotID)
        {
            // Matches by enum name, so GlobalSpotID.ObmeliaShrine_Entrance becomes the SpotID of
            // the same name. A name with no matching SpotID falls back to SpotID.None.
            var spot = Enum.TryParse<SpotID>(spotID.ToString(), out var id) ? id : SpotID.None;
            // An actor standing at a different spot is replaced rather than moved.
            return _actors.TryGetValue(characterID, out var actor) && actor != null && actor.SpotID == spot ? actor : CreateActor(characterID, spot);
        }

        public bool DeleteActor(CharacterID characterID)
        {
            if (!_actors.Remove(characterID, out var actor)) return false;
            // Uses Unity's null check, so an actor already destroyed elsewhere is only dropped
            // from the map.
            if (actor != null) UnityEngine.Object.Destroy(actor.gameObject);
            return true;
        }
    }
}
