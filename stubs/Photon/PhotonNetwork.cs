// Stand-in for Photon PUN 2's PhotonNetwork: connection, nickname, rooms and their failures, avatars,
// and other players (the server's side, driven by the host).
using System.Collections.Generic;
using System.Linq;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon.Pun
{
    public static class PhotonNetwork
    {
        static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        static readonly Dictionary<string, (Player player, GameObject avatar)> others = new Dictionary<string, (Player, GameObject)>();
        static int lastActor = 1, lastView;

        public static bool IsConnected { get; private set; }
        public static Player LocalPlayer { get; private set; } = new Player { ActorNumber = 1, IsLocal = true };
        public static string NickName { get { return LocalPlayer.NickName; } set { LocalPlayer.NickName = value; } }
        public static Room CurrentRoom { get; private set; }
        public static bool InRoom { get { return CurrentRoom != null; } }
        public static int CountOfPlayersInRooms { get { return rooms.Values.Sum(r => r.PlayerCount); } }

        /// <summary>Forgets every room, player and the connection, as a fresh start of the program.</summary>
        public static void Reset()
        {
            rooms.Clear(); others.Clear(); CurrentRoom = null; IsConnected = false;
            LocalPlayer = new Player { ActorNumber = 1, IsLocal = true };
        }

        static void Callback(System.Action<MonoBehaviourPunCallbacks> call)
        {
            Engine.Later(() => { foreach (var target in Engine.Active<MonoBehaviourPunCallbacks>()) call(target); });
        }

        public static bool ConnectUsingSettings()
        {
            IsConnected = true;
            Callback(t => t.OnConnectedToMaster());
            return true;
        }

        public static void Disconnect()
        {
            if (CurrentRoom != null) Leave(CurrentRoom);
            CurrentRoom = null;
            IsConnected = false;
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions = null, TypedLobby typedLobby = null, string[] expectedUsers = null)
        {
            if (rooms.ContainsKey(roomName)) return Fail(true, 32766, "A game with the specified id already exist.");
            rooms[roomName] = new Room { Name = roomName };
            return Join(rooms[roomName]);
        }

        public static bool JoinRoom(string roomName, string[] expectedUsers = null)
        {
            if (!rooms.TryGetValue(roomName, out var room)) return Fail(false, 32758, "Game does not exist");
            return Join(room);
        }

        public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, string[] expectedUsers = null)
        {
            return rooms.ContainsKey(roomName) ? JoinRoom(roomName) : CreateRoom(roomName, roomOptions, typedLobby);
        }

        static bool Join(Room room)
        {
            room.Players[LocalPlayer.ActorNumber] = LocalPlayer;
            Engine.Later(() => CurrentRoom = room);
            Callback(t => t.OnJoinedRoom());
            return true;
        }

        static bool Fail(bool create, short code, string message)
        {
            Debug.LogWarning((create ? "CreateRoom" : "JoinRoom") + " failed: " + message);
            Callback(t => { if (create) t.OnCreateRoomFailed(code, message); else t.OnJoinRoomFailed(code, message); });
            return true;
        }

        /// <summary>InRoom turns false a frame later; an empty room goes.</summary>
        public static bool LeaveRoom(bool becomeInactive = true)
        {
            var room = CurrentRoom;
            if (room != null) Engine.Later(() => { Leave(room); CurrentRoom = null; });
            return room != null;
        }

        static void Leave(Room room)
        {
            // Other players stay in the room on the server; their avatars go with the scene.
            room.Players.Remove(LocalPlayer.ActorNumber);
            others.Clear();
            if (room.PlayerCount == 0) rooms.Remove(room.Name);
        }

        public static void LoadLevel(string levelName) { SceneManager.LoadScene(levelName); }

        /// <summary>Builds the host's prefab in the room; its view is the local player's.</summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            if (!InRoom) { Debug.LogError("PhotonNetwork.Instantiate() can only instantiate objects when connected to a room."); return null; }
            return Spawn(prefabName, position, rotation, LocalPlayer, true);
        }

        static GameObject Spawn(string prefab, Vector3 position, Quaternion rotation, Player owner, bool mine)
        {
            return Engine.Instantiate(prefab, position, rotation, go =>
            {
                var view = go.GetComponent<PhotonView>();
                view.ViewID = ++lastView * 1000 + owner.ActorNumber;
                view.IsMine = mine;
                view.Owner = owner;
            });
        }

        /// <summary>Another player joins the current room: their avatar appears where they stand and the room hears of it.</summary>
        public static void AddRemotePlayer(string nickName, Vector3 position)
        {
            var player = new Player { NickName = nickName, ActorNumber = ++lastActor };
            CurrentRoom.Players[player.ActorNumber] = player;
            others[nickName] = (player, Spawn("Player", position, Quaternion.identity, player, false));
            Callback(t => t.OnPlayerEnteredRoom(player));
        }

        /// <summary>That player leaves: their avatar goes and the room hears of it.</summary>
        public static void RemoveRemotePlayer(string nickName)
        {
            var (player, avatar) = others[nickName];
            others.Remove(nickName);
            CurrentRoom.Players.Remove(player.ActorNumber);
            Object.Destroy(avatar);
            Callback(t => t.OnPlayerLeftRoom(player));
        }

        /// <summary>That player's avatar sends an RPC to all: it runs on its copy here.</summary>
        public static void RemoteRpc(string nickName, string methodName, params object[] parameters)
        {
            others[nickName].avatar.GetComponent<PhotonView>().Receive(methodName, parameters);
        }
    }
}
