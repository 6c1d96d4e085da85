/*
 * Spine runtime contracts: attachment and texture-wrap enums, a loader that loads and unloads
 * atlas page textures, and timelines applied to a skeleton between two times.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public enum AttachmentType
    {
        region,
        boundingbox,
        mesh,
        skinnedmesh,
    }

    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);
        void Unload(object texture);
    }

    public interface Timeline
    {
        void Apply(Skeleton skeleton, float lastTime, float time, List<Event> events, float alpha);
    }

    public enum TextureWrap
    {
        MirroredRepeat,
        ClampToEdge,
        Repeat,
    }
}
