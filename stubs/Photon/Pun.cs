// Stand-in for Photon PUN 2: the Photon cloud in process. Answers (callbacks) arrive on the next frame,
// as from a server. AddRemotePlayer, RemoveRemotePlayer and RemoteRpc are the server's side, for the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon.Pun
{
    public enum RpcTarget { All, Others }

    [AttributeUsage(AttributeTargets.Method)] public class PunRPC : Attribute { }

    public class PhotonView : MonoBehaviour
    {
        public int ViewID;
        public bool IsMine;
        public Player Owner;

        /// <summary>All runs the [PunRPC] method on this object now; Others reaches no client in this process.</summary>
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            if (target == RpcTarget.All) Receive(methodName, parameters);
        }

        internal void Receive(string methodName, object[] parameters)
        {
            foreach (var script in gameObject.GetComponents<MonoBehaviour>())
            {
                var m = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null || m.GetCustomAttribute<PunRPC>() == null) continue;
                var args = m.GetParameters().Select((p, i) => Convert.ChangeType(parameters[i], p.ParameterType)).ToArray();
                m.Invoke(script, args);
            }
        }
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        /// <summary>The PhotonView on this object or a parent.</summary>
        public PhotonView photonView { get { return GetComponentInParent<PhotonView>(); } }
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviourPun
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnCreateRoomFailed(short returnCode, string message) { }
        public virtual void OnJoinRoomFailed(short returnCode, string message) { }
        public virtual void OnPlayerEnteredRoom(Player newPlayer) { }
        public virtual void OnPlayerLeftRoom(Player otherPlayer) { }
    }
}
