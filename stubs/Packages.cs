// Small replacements for the three outside packages the game uses, written from their callers in
// src/, so that the game's scripts run outside Unity: Standard Assets' CrossPlatformInputManager,
// the on-screen Joystick / FloatingJoystick, and a plain ad stand-in for GoogleMobileAds (no ad
// service is reached; it only prints what it would show).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>Virtual buttons: an on-screen button sets them, scripts read them.</summary>
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>();
        static readonly HashSet<string> held = new HashSet<string>();

        /// <summary>True only in the frame after the button was pressed.</summary>
        public static bool GetButtonDown(string name) => downFrame.TryGetValue(name, out var f) && f == Time.frameCount;
        public static void SetButtonDown(string name) { if (held.Add(name)) downFrame[name] = Time.frameCount + 1; }
        public static void SetButtonUp(string name) => held.Remove(name);
        internal static void Reset() { downFrame.Clear(); held.Clear(); }
    }
}

/// <summary>On-screen stick: Horizontal is the drag's x offset from where the touch went down, over the handle range.</summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float handleRange = 100f;
    protected Vector2 input = Vector2.zero;
    Vector2 pressedAt;

    public float Horizontal => input.x;

    public virtual void OnPointerDown(PointerEventData eventData) { pressedAt = eventData.position; OnDrag(eventData); }
    public void OnDrag(PointerEventData eventData) =>
        input = new Vector2(Mathf.Clamp((eventData.position.x - pressedAt.x) / handleRange, -1f, 1f), 0f);
    public virtual void OnPointerUp(PointerEventData eventData) => input = Vector2.zero;
}

/// <summary>A stick that appears where the touch goes down.</summary>
public class FloatingJoystick : Joystick
{
    /// <summary>Back to rest: no touch, no input.</summary>
    public void Start() => input = Vector2.zero;
    public void GetVectorZero() => input = Vector2.zero;
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine("Ads: initialised (" + appId + ")");
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string unitId;
        bool loaded;
        public InterstitialAd(string adUnitId) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) => loaded = request != null;
        public void Show()
        {
            if (loaded) Console.WriteLine("Ads: interstitial " + unitId + " shown");
        }
        public void Destroy() => loaded = false;
    }

    public class CustomNativeTemplateAd { }
}
