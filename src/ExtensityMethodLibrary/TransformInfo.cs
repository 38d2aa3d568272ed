/*
 * Copies a transform's local position, local euler angles and local scale into three fields with
 * SaveInfo and writes them back with LoadInfo. Reset restores zero position and rotation with unit
 * scale, the same values a new instance starts with.
 */
using System;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    // A saved local transform: position, rotation (euler) and scale.
    [Serializable]
    public class TransformInfo
    {
        public Vector3 position;
        public Vector3 rotation;
        public Vector3 scale = Vector3.one;

        public void SaveInfo(Transform target)
        {
            position = target.localPosition;
            rotation = target.localEulerAngles;
            scale = target.localScale;
        }

        public void LoadInfo(Transform target)
        {
            target.localPosition = position;
            target.localEulerAngles = rotation;
            target.localScale = scale;
        }

        public void Reset()
        {
            position = Vector3.zero;
            rotation = Vector3.zero;
            scale = Vector3.one;
        }
    }
}
