// Stand-in for Photon PUN (Photon.Pun), offline with one local client: views found by id, RPCs run
// at once on the view's object, networked instantiate and destroy. Not Photon's code.
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon.Pun
{
    public class PunRPC : System.Attribute { }

    public enum RpcTarget { All, AllBuffered }

    public class PhotonView : MonoBehaviour
    {
        internal static int last;
        public int ViewID = ++last;
        /// <summary>Whether this client owns the view; the host may make it another player's.</summary>
        public bool IsMine = true;

        public void RequestOwnership() => IsMine = true;

        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            foreach (var c in gameObject.comps.ToList())
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null && m.IsDefined(typeof(PunRPC))) m.Invoke(c, parameters);
            }
        }

        public static PhotonView Find(int viewID) =>
            Engine.all.SelectMany(g => g.comps).OfType<PhotonView>().FirstOrDefault(v => v.ViewID == viewID);
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviourPun { }

    public static class PhotonNetwork
    {
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation)
        {
            var g = Object.Instantiate(Resources.Load<GameObject>(prefabName), position, rotation);
            foreach (var v in g.Tree().SelectMany(o => o.comps).OfType<PhotonView>()) v.ViewID = ++PhotonView.last;
            return g;
        }
        public static void Destroy(GameObject targetGo) => Object.Destroy(targetGo);
    }
}
