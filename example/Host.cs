// The start: the engine's host. It registers the scenes and the avatar, loads Signer, and runs the
// console: one command a line on the input (# starts a comment), until the input ends or the program quits.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;
using Quaternion = UnityEngine.Quaternion;

public static class Host
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main() { Run(Console.In); }

    /// <summary>
    /// Engine and network state are reset and the builders registered before Signer loads, so each
    /// run starts from the same world; QuitRequested is checked before each read, so no input is
    /// consumed after a quit.
    /// </summary>
    public static void Run(TextReader input)
    {
        Engine.Reset();
        PhotonNetwork.Reset();
        Scenes.Register();
        Engine.LoadScene("Signer");
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            // Text after # is dropped and runs of spaces collapse, so 'key E   # open' gives [key,
            // E]; a blank or comment-only line is skipped.
            var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // A failing command is reported and the script goes on; a reflection wrapper, such as
            // the one thrown when Get reads a property, is unwrapped to its inner message.
            try { Execute(words); }
            catch (Exception e) { Console.WriteLine($"{line}: {(e as TargetInvocationException)?.InnerException?.Message ?? e.Message}"); }
        }
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses the same under every locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, Inv); }

    static void Execute(string[] w)
    {
        // Every word after the second, so a set value may hold spaces: 'set nickNameInput Bob
        // Smith' gives 'Bob Smith'.
        string rest = string.Join(" ", w.Skip(2));
        switch (w[0])
        {
            // wait 1.5 runs Math.Round(1.5 × 50) = 75 frames.
            case "wait": Engine.Run(F(w[1])); break;
            case "key": Input.Press(Enum.Parse<KeyCode>(w[1])); break;
            case "hold": Input.Hold(Enum.Parse<KeyCode>(w[1])); break;
            case "release": Input.Release(Enum.Parse<KeyCode>(w[1])); break;
            // All words but the last form the axis name: 'axis Mouse X 0.3' sets 'Mouse X' to 0.3.
            case "axis": Input.SetAxis(string.Join(" ", w.Skip(1).SkipLast(1)), F(w[^1])); break;
            case "click": Click(Find(w[1]), w[2], w.Skip(3).ToArray()); break;
            case "set": Set(Find(w[1]), rest); break;
            case "goto":
                // The avatar is the first active PhotonView with IsMine; if there is none, First
                // throws and Run reports it.
                var avatar = Engine.Active<PhotonView>().First(v => v.IsMine).transform;
                avatar.position = new Vector3(F(w[1]), F(w[2]), F(w[3]));
                if (w.Length > 4) avatar.rotation = Quaternion.Euler(0, F(w[4]), 0);
                break;
            // Unlike Engine.LoadScene in Run, this only requests the scene, which changes at the
            // end of the next frame that a wait runs.
            case "load": SceneManager.LoadScene(w[1]); break;
            case "scan": WalletConnect.Approve(w[1]); break;
            // All three coordinates or none: 'join Bob 1 2' has too few words and places Bob at
            // (0, 1, 0).
            case "join": PhotonNetwork.AddRemotePlayer(w[1], w.Length > 4 ? new Vector3(F(w[2]), F(w[3]), F(w[4])) : new Vector3(0, 1, 0)); break;
            case "leave": PhotonNetwork.RemoveRemotePlayer(w[1]); break;
            case "rpc": PhotonNetwork.RemoteRpc(w[1], w[2], w.Skip(3).ToArray()); break;
            case "show": Show(); break;
            case "get": Get(w); break;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
    }

    /// <summary>An object by name, active ones first.</summary>
    static GameObject Find(string name)
    {
        var all = Engine.Objects.Where(o => o.name == name).ToList();
        // Of several objects with one name an active one wins, else an inactive one, so a hidden
        // object can still be set or clicked.
        return all.FirstOrDefault(o => o.activeInHierarchy) ?? all.FirstOrDefault() ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>What a button does: a public method of a script on the object, the arguments converted.</summary>
    static void Click(GameObject go, string method, string[] args)
    {
        foreach (var script in go.GetComponents<MonoBehaviour>())
        {
            // The first script in component order with a public method of that name and argument
            // count is used; overloads with equal counts aren't told apart.
            var m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            var values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            try { m.Invoke(script, values); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return;
        }
        throw new ArgumentException($"no method {method} on {go.name}");
    }

    static object Convert(string value, Type type)
    {
        // BigInteger is parsed on its own because ChangeType can't convert a string to it; other
        // types use ChangeType, so '3' becomes an int.
        if (type == typeof(BigInteger)) return BigInteger.Parse(value, Inv);
        return System.Convert.ChangeType(value, type, Inv);
    }

    /// <summary>Types into an input field, or sets a slider or a dropdown.</summary>
    static void Set(GameObject go, string value)
    {
        // The first match decides: an input field takes the text, a slider a float, otherwise the
        // dropdown an index.
        if (go.GetComponent<TMP_InputField>() is TMP_InputField field) field.text = value;
        else if (go.GetComponent<Slider>() is Slider slider) slider.value = F(value);
        else go.GetComponent<TMP_Dropdown>().value = int.Parse(value, Inv);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneName);
        // One line per active object in creation order: name, position, any text quoted with
        // newlines shown as \n, and 'playing' if its AudioSource plays.
        foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var text = go.GetComponent<TMP_Text>();
            var sound = go.GetComponent<AudioSource>();
            Console.WriteLine(go.name + " " + go.transform.position
                + (text != null ? " \"" + text.text.Replace("\n", "\\n") + "\"" : "")
                + (sound != null && sound.isPlaying ? " playing" : ""));
        }
    }

    /// <summary>get OBJ TYPE.MEMBER prints a member of a component; get TYPE.MEMBER a static; a longer path a member's member; a collection its items.</summary>
    static void Get(string[] w)
    {
        var path = w[^1].Split('.');
        object target = null;
        Type type;
        if (w.Length > 2)
        {
            // With an object named, path[0] is a component's short type name, and the first such
            // component is read.
            var component = Find(w[1]).GetComponents<Component>().First(c => c.GetType().Name == path[0]);
            target = component;
            type = component.GetType();
        }
        else
        {
            // For a static, path[0] is a top-level type's short name, searched for in these three
            // assemblies in order.
            type = new[] { typeof(Host).Assembly, typeof(CreateSigner).Assembly, typeof(Engine).Assembly }
                .SelectMany(a => a.GetTypes()).First(t => t.Name == path[0] && !t.IsNested);
        }
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        object value = target;
        foreach (var name in path.Skip(1))
        {
            // Each step takes the first member of that name at any access level, field or
            // property; once a value is null, the next type is null and a further step throws.
            var member = type.GetMember(name, all).First();
            value = member is FieldInfo f ? f.GetValue(value) : ((PropertyInfo)member).GetValue(value);
            type = value?.GetType();
        }
        // Collections print their items joined by commas; strings are printed whole.
        if (value is IEnumerable items && !(value is string)) value = string.Join(", ", items.Cast<object>());
        Console.WriteLine($"{w[^1]} = {value ?? "null"}");
    }
}
