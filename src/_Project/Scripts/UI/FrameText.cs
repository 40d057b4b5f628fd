/*
 * Displays frames per second averaged over the last 50 frames: each Update appends Time.deltaTime,
 * drops the oldest beyond 50, and shows the truncated reciprocal of the mean, so a mean of 0.016s
 * gives 62.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public class FrameText : MonoBehaviour
{
    [SerializeField] public Text _text;

    public LinkedList<float> _deltaTimes = new LinkedList<float>();

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Update()
    {
        var delta = Time.deltaTime;

        _deltaTimes.AddLast(delta);
        if (_deltaTimes.Count > 50)
            _deltaTimes.RemoveFirst();

        float sum = 0;
        foreach (var getDeltatime in _deltaTimes)
            sum += getDeltatime;

        float average = sum / _deltaTimes.Count;

        int FPS = (int)(1 / average);

        _text.text = $"{FPS}";
    }
}
