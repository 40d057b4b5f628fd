/*
 * Small helpers for the lobby code: in-place list changes, a sprite fade with a set starting
 * alpha, and R3 subscription helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Obmelia.PlayScene.Home.Kitchen;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    public static class HotelLobbyExtensions
    {
        /// <summary>
        /// Sorts in place by building a sorted copy and refilling the same list, so holders of the
        /// reference see the new order; equal keys keep their order, as OrderByDescending is
        /// stable.
        /// </summary>
        public static void SortByDescending<T, TKey>(this List<T> list, Func<T, TKey> key)
        {
            var sorted = list.OrderByDescending(key).ToList();
            list.Clear();
            list.AddRange(sorted);
        }

        public static void AddUnique<T>(this List<T> list, T item)
        {
            if (!list.Contains(item)) list.Add(item);
        }

        // A fade of the sprite from one alpha to another
        public static Sequence DoFade(this SpriteRenderer renderer, float from, float to, float duration)
        {
            // Sets the alpha to from before the tween starts, so a fade from 0 to 1 always begins
            // fully clear whatever the alpha was.
            var color = renderer.color;
            renderer.color = new Color(color.r, color.g, color.b, from);
            return DOTween.Sequence().Append(renderer.DOFade(to, duration));
        }

        /// <summary>
        /// Calls R3's own Subscribe explicitly by its static class.
        /// </summary>
        public static IDisposable Subscribe<T>(this R3.Observable<T> source, Action<T> onNext) =>
            R3.ObservableSubscribeExtensions.Subscribe(source, onNext);

        /// <summary>
        /// Passes the handle and its owner to SafeDisposableHandle.Add and returns what that gives
        /// back.
        /// </summary>
        public static IDisposable AddTo(this IDisposable handle, Component owner) => SafeDisposableHandle.Add(handle, owner);
    }
}
