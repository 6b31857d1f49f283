/*
 * Small helpers that build objects the way the scene editor would: a named object under a parent,
 * components with their inspector fields, clips, labels and boxes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    public static GameObject Go(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = null, int layer = 0, bool active = true)
    {
        var g = new GameObject(name) { layer = layer };
        if (tag != null) g.tag = tag;
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y, 0f);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Runs `set` on the new component before returning it, so every inspector field a caller fills
    /// in the lambda is in place by the time the caller gets the component back.
    /// </summary>
    public static T Add<T>(this GameObject g, Action<T> set = null) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>Clips as "Name length Event Event..., Name2 ...", where a name ending in * loops.</summary>
    public static T Clips<T>(GameObject g, string clips, bool ui = false, string play = null) where T : ClipPlayer, new()
    {
        // Reuses a T already on the object, so a second call on the same object merges its clips
        // into one player, and a clip with an existing name replaces the earlier entry.
        var player = g.GetComponent<T>() ?? g.Add<T>();
        // Each comma-separated spec is split on spaces, so the space after a comma is dropped:
        // "Idle=False* 0.4 FootStep" becomes clip "Idle=False", length 0.4, events [FootStep],
        // loop true. A spec needs at least a name and a length, and an empty clips string adds no
        // clips.
        foreach (var spec in clips.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            var parts = spec.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string name = parts[0].TrimEnd('*');
            // Invariant culture makes "0.5" parse with a dot whatever the machine's locale.
            player.clips[name] = new AnimationClip(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture), parts.Skip(2).ToArray())
                { name = name, loop = parts[0].EndsWith("*") };
        }
        // Assigned even when play is null, which clears any default state set by an earlier call.
        player.defaultState = play;
        // Only an Animator takes the unscaled update mode, so `ui` is ignored for other ClipPlayer
        // types such as Animation.
        if (ui && player is Animator animator) animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        return player;
    }

    public static Animator Anim(GameObject g, string clips = "", bool ui = false, string play = null) { return Clips<Animator>(g, clips, ui, play); }

    public static Text Label(GameObject parent, string name, string text = "") { return Go(name, parent).Add<Text>(t => t.text = text); }

    public static GameObject Button(GameObject parent, string name, UnityEngine.Events.UnityAction onClick = null)
    {
        var g = Go(name, parent);
        var b = g.Add<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return g;
    }

    public static ParticleSystem Particles(GameObject parent, string name) { return Go(name, parent).Add<ParticleSystem>(); }

    public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    public static Sprite Sprite(string name) { return new Sprite { name = name }; }

    /// <summary>A box whose bottom sits on the object's pivot.</summary>
    public static BoxCollider Box(GameObject g, float width, float height, bool trigger = false)
    {
        // The center is half the height, so with height 1.5 the box spans 0 to 1.5 above the
        // pivot. Depth is always 2.
        return g.Add<BoxCollider>(b => { b.size = new Vector3(width, height, 2f); b.center = new Vector3(0f, height / 2f, 0f); b.isTrigger = trigger; });
    }

    /// <summary>A canvas with the containers that PopupManager finds by tag.</summary>
    public static GameObject Canvas()
    {
        var canvas = Go("Canvas");
        Go("Popups", canvas, tag: "PopupContainer");
        Go("Tooltips", canvas, tag: "TooltipContainer");
        return canvas;
    }

    public static FadeScreenController Fade(GameObject parent)
    {
        var g = Go("Fade", parent);
        // The fade clips run on unscaled time because `ui` is true, and no default state is given.
        return g.Add<FadeScreenController>(f => f.fadeAnimator = Anim(g, "FadeIn 0.5 OnFadeIn, FadeOut 0.5 OnFadeOut", true));
    }
}
