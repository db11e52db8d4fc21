// Stand-in for Unity's Behaviour (engine not in the repo): a component that can be enabled (OnEnable) or disabled (OnDisable).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set { if (enabledFlag == value) return; enabledFlag = value; Engine.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled => enabledFlag && go != null && go.activeInHierarchy;
    }
}
