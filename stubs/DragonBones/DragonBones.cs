// Plain stand-in for the DragonBones Unity runtime: armatures are built and play clips by name, and
// each clip played is written to the console. Nothing is drawn.
using UnityEngine;

namespace DragonBones
{
    public class UnityDragonBonesData : ScriptableObject
    {
    }

    public class Armature
    {
    }

    public class Animation
    {
        readonly Component owner;

        internal Animation(Component owner)
        {
            this.owner = owner;
        }

        public string lastAnimationName { get; private set; }

        // playTimes 0 loops without end; -1 uses the clip's own count.
        public void Play(string animationName = null, int playTimes = -1)
        {
            lastAnimationName = animationName;
            Engine.Log(owner.name + " plays " + animationName + ", times " + playTimes);
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public readonly Animation animation;

        public UnityArmatureComponent()
        {
            animation = new Animation(this);
        }
    }

    public class UnityFactory
    {
        public static readonly UnityFactory factory = new UnityFactory();
        public bool autoSearch;

        // No art is had here, so there is nothing to read from the data.
        public void LoadData(UnityDragonBonesData data)
        {
        }

        /// <summary>
        /// The armature component on gameObject, made there if it has none.
        /// </summary>
        public UnityArmatureComponent BuildArmatureComponent(string armatureName, string dragonBonesName, string skinName, string textureAtlasName, GameObject gameObject) =>
            gameObject.GetComponent<UnityArmatureComponent>() ?? gameObject.AddComponent<UnityArmatureComponent>();
    }
}
