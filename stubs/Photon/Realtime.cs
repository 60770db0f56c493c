// Stand-in for Photon Realtime: players, rooms and room options of the in-process Photon cloud.
using System.Collections.Generic;

namespace Photon.Realtime
{
    public class Player
    {
        public string NickName = "";
        public int ActorNumber;
        public bool IsLocal;
    }

    public class Room
    {
        public string Name;
        public Dictionary<int, Player> Players = new Dictionary<int, Player>();
        public int PlayerCount { get { return Players.Count; } }
    }

    public class RoomOptions
    {
        public bool IsOpen = true;
        public bool IsVisible = true;
        public int PlayerTtl;
    }

    public class TypedLobby { public static readonly TypedLobby Default = new TypedLobby(); }
}

namespace Photon.Voice.Unity
{
    /// <summary>Stand-in for Photon Voice's recorder: whether the microphone transmits.</summary>
    public class Recorder : UnityEngine.MonoBehaviour { public bool TransmitEnabled; }
}

namespace Photon.Voice.PUN
{
    /// <summary>Stand-in for Photon Voice's PUN client; the scripts only name its namespace.</summary>
    public class PunVoiceClient : UnityEngine.MonoBehaviour { }
}
