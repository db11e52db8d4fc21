// Stand-in for Unity's NetworkReachability (engine not in the repo): how the device reaches the internet.
namespace UnityEngine
{
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
}
