/*
 * Fixes the backpack to the player's spine so it keeps a set pose in player space, measured
 * against the spine's bind pose. Attach finds a body renderer whose bones include the spine and
 * stores that bone's bind matrix in player-local space. It caches the matrix until the spine
 * changes, then reparents and places the pack root. If no renderer yet has the bind pose, it
 * throws and leaves the cache unset.
 */
using System;
using HarmonyLib;
using UnityEngine;

namespace OctoPack
{
    /// <summary>
    /// Keeps the visible backpack at the source pose relative to the player's spine bind pose.
    /// </summary>
    internal sealed class BackpackPlacement : MonoBehaviour
    {
        private Transform bone;
        /// <summary>
        /// Spine bind matrix in player-local space, valid only while ready is true and bone
        /// matches.
        /// </summary>
        private Matrix4x4 neutralBone;
        private bool ready;

        /// <summary>
        /// Parents the backpack to the spine and places it from the spine's bind pose.
        /// </summary>
        internal void Attach(Transform root, Transform spine, Transform player, Vector3 packOffset, float packScale)
        {
            if (!ready || bone != spine)
            {
                // Cleared first so a failed search leaves nothing cached.
                ready = false;
                foreach (SkinnedMeshRenderer renderer in player.GetComponentsInChildren<SkinnedMeshRenderer>(true))
                {
                    if (!renderer.sharedMesh)
                    {
                        continue;
                    }
                    Transform[] bones = renderer.bones;
                    Matrix4x4[] bindPoses = renderer.sharedMesh.bindposes;
                    if (bones == null || bindPoses == null || bones.Length != bindPoses.Length)
                    {
                        continue;
                    }

                    bool instanceOfTheBackpack = false;
                    // A renderer that sits under one of its own bones is skipped as a backpack
                    // copy rather than the body mesh.
                    for (Transform ancestor = renderer.transform; ancestor && ancestor != player; ancestor = ancestor.parent)
                    {
                        if (Array.IndexOf(bones, ancestor) >= 0)
                        {
                            instanceOfTheBackpack = true;
                            break;
                        }
                    }
                    if (instanceOfTheBackpack)
                    {
                        continue;
                    }

                    int index = Array.IndexOf(bones, spine);
                    if (index >= 0)
                    {
                        // The inverse bind pose gives the bone in mesh space; the renderer's
                        // current world matrix and the player's inverse matrix carry it into
                        // player-local space.
                        neutralBone = player.worldToLocalMatrix * renderer.transform.localToWorldMatrix * bindPoses[index].inverse;
                        bone = spine;
                        ready = true;
                        break;
                    }
                }
                if (!ready)
                {
                    throw new InvalidOperationException("Player spine bind pose is not loaded yet; backpack attachment will retry.");
                }
            }
            root.SetParent(spine, false);
            // packOffset is in player-local space; the inverse matrix carries it into spine-local
            // space.
            root.localPosition = neutralBone.inverse.MultiplyPoint3x4(packOffset);
            // Cancels the spine's bind rotation so the pack keeps the player's axes at the bind
            // pose.
            root.localRotation = Quaternion.Inverse(neutralBone.rotation);
            Vector3 boneScale = neutralBone.lossyScale;
            // Dividing by the bone's scale makes the net scale packScale: a bone scale of 0.01
            // with packScale 1 gives a local scale of 100.
            root.localScale = new Vector3(packScale / boneScale.x, packScale / boneScale.y, packScale / boneScale.z);
        }
    }

}
