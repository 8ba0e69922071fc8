using System;
using System.Globalization;
using System.Linq;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. Builds the main menu, then reads commands until quit or
/// the end of input: wait SECONDS, send OBJECT METHOD [ARG], touch X Y, untouch, show, quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start(0);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.Write(Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        // Unity writes PlayerPrefs when the game quits.
        Application.Quit();
    }

    // Builds and wakes the scene; its first frame passes before any input, as in Unity.
    public static void Start(int scene)
    {
        SceneManager.Build = Scenes.Build;
        SceneManager.LoadScene(scene);
        Application.Frame();
    }

    public static string Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        switch (w[0])
        {
            case "wait":
                int frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 50);
                for (int i = 0; i < frames; i++) Application.Frame();
                return "";
            case "send":
                Find(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null);
                return "";
            case "touch":
                Input.SetTouch(new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)));
                return "";
            case "untouch":
                Input.SetTouch(null);
                return "";
            case "show":
                return Show();
        }
        return "unknown command: " + w[0] + "\n";
    }

    // An active object first; a UI button or event also reaches an inactive one.
    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name)
            ?? Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
        return go ?? throw new ArgumentException("no object " + name);
    }

    static object Arg(string s)
    {
        if (int.TryParse(s, out int i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        if (bool.TryParse(s, out bool b)) return b;
        return Find(s);
    }

    static bool Seen(GameObject go)
    {
        var mesh = go.GetComponent<MeshRenderer>();
        return go.GetComponent<Collider2D>() != null || go.GetComponent<ParticleSystem>() != null || mesh != null && mesh.enabled;
    }

    // The screen: the scene, the player's figures, the objects in the camera's view (an
    // orthographic size of 5 on 800x480; the player with its velocity while it has one), the
    // sounds played since the last show and the active UI elements.
    public static string Show()
    {
        var s = new System.Text.StringBuilder("scene " + SceneManager.GetActiveScene().buildIndex + "\n");
        Camera cam = Camera.main;
        if (Object.FindObjectsOfType<PlayerState>().Length > 0)
            s.Append($"health {PlayerState.GetHealth()} food {PlayerState.GetFood()} water {PlayerState.GetWater()} wood {PlayerState.GetTree()} stone {PlayerState.GetRock()} abstract {PlayerState.GetAbstractRes()} coal {PlayerState.GetCoal()} iron {PlayerState.GetIron()} exp {PlayerState.GetExp()} instrument {PlayerState.GetInstrument()} pause {cam.GetComponent<Pause>().GetPause()}\n");
        if (cam != null)
        {
            Vector3 c = cam.transform.position;
            bool InView(Vector3 p) => Math.Abs(p.x - c.x) <= 8.4f && Math.Abs(p.y - c.y) <= 5;
            foreach (Transform t in Object.FindObjectsOfType<Transform>())
            {
                GameObject go = t.gameObject;
                if (Seen(go) && (t.parent == null || !Seen(t.parent.gameObject)) && go.tag != "Ground" && InView(t.position))
                {
                    var text = go.GetComponent<TextMesh>();
                    var body = go.GetComponent<Rigidbody2D>();
                    s.Append($"{go.name} {t.position}{(text != null ? " \"" + text.text + "\"" : "")}"
                        + (go.name == "Player" && body.velocity.magnitude > 0 ? " velocity " + body.velocity : "") + "\n");
                }
            }
            GameObject ground = GameObject.Find("Ground");
            if (ground != null)
                s.Append("dug out:" + string.Concat(Enumerable.Range(0, ground.transform.childCount).Select(i => ground.transform.GetChild(i))
                    .Where(b => !b.gameObject.activeSelf && InView(b.position)).Select(b => " " + (Vector2)b.position)) + "\n");
        }
        if (AudioSource.played.Count > 0)
            s.Append("sounds: " + string.Join(" ", AudioSource.played.Select(c => c.name)) + "\n");
        AudioSource.played.Clear();
        foreach (Behaviour ui in Object.FindObjectsOfType<Behaviour>())
        {
            if (!ui.enabled) continue;
            if (ui is Text text) s.Append($"[{ui.name}] \"{text.text}\"\n");
            else if (ui is Slider slider) s.Append($"[{ui.name}] {slider.value:0.##}\n");
            else if (ui is Image image) s.Append($"[{ui.name}] {image.sprite?.name} {image.color}\n");
            else if (ui is Button) s.Append($"[{ui.name}] button\n");
        }
        return s.ToString();
    }
}
