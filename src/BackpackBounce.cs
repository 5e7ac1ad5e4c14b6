/*
 * Makes a backpack bone bob along the character's up axis and a bedroll bone sway about its
 * forward axis, driven by the ground distance the character covers each frame. Bind records each
 * bone's rest pose and resets both springs. It must succeed before Tick does anything, and Tick is
 * public and runs once per call. Each Tick advances a shared phase from horizontal distance,
 * scales the target offset by smoothed speed and sprint state, and passes it through a
 * DampedSpring before writing the bone. Restore and OnDisable put both bones back at rest and
 * clear the initialized flag, so a later Bind starts from the true rest pose.
 */
using System;
using BepInEx;
using UnityEngine;

namespace OctoPack;

[DefaultExecutionOrder(3000)]
public sealed class BackpackBounce : MonoBehaviour
{
    [SerializeField] private Transform characterRoot;
    [SerializeField] private Transform springBone;
    [SerializeField] private Transform bedrollBone;
    [SerializeField, Range(0f, 8f)] private float maximumBedrollSwayDegrees = 5f;
    [SerializeField, Range(1f, 6f)] private float bedrollSpringFrequencyHz = 3.5f;
    [SerializeField, Range(0f, 0.02f)] private float maximumBounceMeters = 0.018f;
    [SerializeField, Range(0.5f, 3f)] private float metersPerBounce = 2.0f;
    [SerializeField, Range(1f, 8f)] private float springFrequencyHz = 5f;
    [SerializeField, Range(1f, 6f)] private float fullBounceSpeed = 1.8f;
    private readonly DampedSpring spring = new();
    private readonly DampedSpring bedrollSpring = new();
    private Vector3 restPosition;
    private Vector3 lastPosition;
    private Quaternion restBedrollRotation;
    private float filteredSpeed;
    private double phase;
    private bool initialized;
    private bool motionLogged;
    private int ticks;
    private Player playerComponent;
    private float sprintBlend;

    public float SprintBlend => sprintBlend;
    /// <summary>
    /// Blends from 1 toward the configured sprint multiplier as sprintBlend rises, falling back to
    /// 2.2 when no plugin instance exists.
    /// </summary>
    public float SprintMultiplier => Mathf.Lerp(1f, BackpackPlugin.Instance ? BackpackPlugin.Instance.SprintMotionMultiplier.Value : 2.2f, sprintBlend);

    /// <summary>
    /// Restore runs first so a previously bound bone returns to rest before its pose is captured
    /// again. Missing bones are found by child name, and if any requirement fails the component
    /// stays uninitialized and Tick returns at once.
    /// </summary>
    public void Bind(Transform player, Transform movableBone = null, Transform movableBedroll = null)
    {
        Restore();
        characterRoot = player;
        playerComponent = player ? player.GetComponent<Player>() : null;
        if (movableBone) springBone = movableBone;
        if (movableBedroll) bedrollBone = movableBedroll;
        if (springBone == null)
            foreach (var child in GetComponentsInChildren<Transform>(true))
                if (child.name == "BackpackSpring") { springBone = child; break; }
        if (bedrollBone == null)
            foreach (var child in GetComponentsInChildren<Transform>(true))
                if (child.name == "BedrollSwing") { bedrollBone = child; break; }
        if (characterRoot == null || springBone == null || springBone.parent == null) return;
        restPosition = springBone.localPosition;
        if (bedrollBone) restBedrollRotation = bedrollBone.localRotation;
        lastPosition = characterRoot.position;
        phase = 0.0;
        filteredSpeed = 0f;
        sprintBlend = 0f;
        spring.Reset();
        bedrollSpring.Reset();
        initialized = true;
    }

    private void Start()
    {
        // Rebinds with the serialized root so rest poses are captured at startup.
        if (characterRoot) Bind(characterRoot);
    }

    private void OnEnable()
    {
        if (characterRoot && springBone) Bind(characterRoot, springBone);
    }

    private void OnDisable()
    {
        Restore();
    }

    private void Restore()
    {
        if (initialized && springBone) springBone.localPosition = restPosition;
        if (initialized && bedrollBone) bedrollBone.localRotation = restBedrollRotation;
        initialized = false;
        spring.Reset();
        bedrollSpring.Reset();
    }

    public void Tick()
    {
        if (!initialized || !characterRoot || !springBone || springBone.parent == null) return;
        float delta = Time.deltaTime;
        if (delta <= 0f) return;
        ticks++;
        Vector3 position = characterRoot.position;
        Vector3 movement = position - lastPosition;
        lastPosition = position;
        // A jump of more than 3 m in one tick (squared length above 9) or a frame over 0.25 s
        // snaps both bones to rest and clears the springs instead of feeding a spike into them.
        if (movement.sqrMagnitude > 9f || delta > 0.25f)
        {
            spring.Reset();
            bedrollSpring.Reset();
            phase = 0.0;
            filteredSpeed = 0f;
            springBone.localPosition = restPosition;
            if (bedrollBone) bedrollBone.localRotation = restBedrollRotation;
            return;
        }

        Vector3 up = characterRoot.up;
        float distance = Vector3.ProjectOnPlane(movement, up).magnitude;
        float speed = distance / delta;
        // Exponential smoothing with a 0.1 s time constant: at 60 fps the weight is about 1 -
        // e^(-0.167) ≈ 0.15 per frame.
        filteredSpeed = Mathf.Lerp(filteredSpeed, speed, 1f - Mathf.Exp(-delta / 0.1f));
        // When sprinting, distance is scaled by min(1, 4.2 / speed), which caps the phase rate. At
        // 7 m/s the factor is 0.6, so cadence stays at 4.2 m/s, or 2.1 bounces per second with 2 m
        // per bounce.
        float cadenceDistance = distance * Mathf.Lerp(1f,
            Mathf.Min(1f, 4.2f / Mathf.Max(speed, 0.01f)), sprintBlend);
        // Wraps at 4π, two bounce cycles, because the bedroll uses half the phase. Wrapping at 2π
        // would make its sine jump.
        phase = (phase + (cadenceDistance / Mathf.Max(0.5f, metersPerBounce)) * 2.0 * Math.PI) % (4.0 * Math.PI);
        // Sprint state eases in and out with a 0.18 s time constant rather than switching
        // instantly.
        sprintBlend = Mathf.Lerp(sprintBlend,
            playerComponent && playerComponent.IsRunning() ? 1f : 0f,
            1f - Mathf.Exp(-delta / 0.18f));
        // Zero below 0.15 m/s and full at fullBounceSpeed (at least 1). With 1.8, a smoothed speed
        // of 0.975 gives 0.5.
        float intensity = Mathf.InverseLerp(0.15f, Mathf.Max(1f, fullBounceSpeed), filteredSpeed);
        // With default settings and half intensity without sprint, the peak target is 0.018 × 0.5
        // = 0.009 m.
        double offset = maximumBounceMeters * intensity * SprintMultiplier * Math.Sin(phase);
        float actual = (float)spring.Step(offset,
            Mathf.Max(1f, springFrequencyHz), delta);
        // The offset is taken along the character's world up and converted into the bone parent's
        // space, so the bob stays vertical whatever the bone hierarchy's orientation.
        springBone.localPosition = restPosition + springBone.parent.InverseTransformVector(up * actual);
        if (bedrollBone && bedrollBone.parent != null)
        {
            // Half the bounce phase, shifted back 0.15 rad, gives one sway per two bounces,
            // slightly lagging.
            double sway = maximumBedrollSwayDegrees * intensity * SprintMultiplier *
                Math.Sin(phase * 0.5 - 0.15);
            float actualAngle = (float)bedrollSpring.Step(sway,
                Mathf.Max(1f, bedrollSpringFrequencyHz), delta);
            Vector3 localForward = bedrollBone.parent.InverseTransformDirection(characterRoot.forward).normalized;
            // The sway is applied on top of the rest rotation about the character's forward
            // direction expressed in the parent's space.
            bedrollBone.localRotation = Quaternion.AngleAxis(actualAngle, localForward) * restBedrollRotation;
            // Logs once, after 30 ticks, and only when both bones visibly move at walking speed.
            if (!motionLogged && ticks > 30 && speed > 0.3f &&
                Math.Abs(actual) > 0.001f && Math.Abs(actualAngle) > 0.3f)
            {
                motionLogged = true;
                BackpackPlugin.Instance?.LogMotion(speed, actual, actualAngle);
            }
        }
    }
}
