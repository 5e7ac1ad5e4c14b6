/*
 * Accumulates frame durations into totals and a maximum, deriving frame rate and average
 * milliseconds.
 */
using System;
using UnityEngine;
namespace OctoPack;
/// <summary>
/// Add skips non-positive, NaN or infinite durations; 3 frames totaling 0.05 s give 60 FPS and 16.7
/// ms.
/// </summary>
internal sealed class FrameMetrics { internal int Frames, FocusedFrames; internal double Seconds, MaxSeconds; internal double FPS => !(Seconds > 0) ? 0 : Frames / Seconds; internal double AverageMilliseconds => Frames <= 0 ? 0 : Seconds * 1000 / Frames; internal void Add(double seconds, bool focused) { if (seconds <= 0 || double.IsNaN(seconds) || double.IsInfinity(seconds)) return; Frames++; if (focused) FocusedFrames++; Seconds += seconds; MaxSeconds = Math.Max(MaxSeconds, seconds); } internal void Reset() { Frames = FocusedFrames = 0; Seconds = MaxSeconds = 0; } }
