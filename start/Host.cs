using System;
using System.Globalization;
using System.Linq;
using Core.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Takes the player's typed commands; each one answers in printed lines.
/// </summary>
public static class Host
{
    private const float FRAME_STEP = 1f / 60f;

    /// <summary>
    /// Runs one command line; returns false on quit.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "quit":
                return false;
            case "tap":
                Find<FishingRod>().OnPointerDown(new PointerEventData());
                break;
            case "wait":
                Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture), FRAME_STEP);
                break;
            case "press":
                Press(argument);
                break;
            case "drag":
                ShareMomentScrollView scrollView = Find<ShareMomentScrollView>();
                Transform content = scrollView.GetComponent<ScrollRect>().content;
                content.localPosition += new Vector3(float.Parse(argument, CultureInfo.InvariantCulture), 0, 0);
                scrollView.OnEndDrag(new PointerEventData());
                break;
            case "share":
                PopupShareMoment.ShowPopup(int.Parse(argument), EmbededCoreConfig.NATIVE_SHARE_LINK);
                break;
            case "noconnection":
                PopupBase.ShowPopup(PopupNoConnection.PREFAB_NAME, value => Console.WriteLine("No-connection pop-up answered " + value));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0] + " (tap, wait SECONDS, press NAME, drag DX, share SCORE, noconnection, show, quit)");
                break;
        }
        return true;
    }

    private static void Press(string name)
    {
        Button button = Shown().Where(o => o.name == name).Select(o => o.GetComponent<Button>()).LastOrDefault(b => b != null);
        if (button == null)
        {
            Console.WriteLine("No button " + name + " is shown");
        }
        else if (!button.interactable)
        {
            Console.WriteLine("Button " + name + " cannot be pressed now");
        }
        else
        {
            button.onClick.Invoke();
        }
    }

    private static void Show()
    {
        foreach (GameObject obj in Shown())
        {
            if (obj.GetComponent<Text>() is Text text)
            {
                Console.WriteLine("Text " + obj.name + ": " + text.text);
            }
            if (obj.GetComponent<Image>()?.sprite is Sprite sprite)
            {
                Console.WriteLine("Image " + obj.name + ": " + sprite.name);
            }
            if (obj.GetComponent<Button>() is Button button)
            {
                Console.WriteLine("Button " + obj.name + (button.interactable ? ": can be pressed" : ": cannot be pressed"));
            }
            if (obj.GetComponent<ReelLevel>() is ReelLevel reel)
            {
                // The rod adds its reels from the last one down, so the last child is reel 0.
                Transform container = obj.transform.parent;
                int index = container.childCount - 1 - Enumerable.Range(0, container.childCount).First(i => container.GetChild(i) == obj.transform);
                Console.WriteLine("Reel " + index + ": fill " + reel.GetCurrentValue().ToString("F2", CultureInfo.InvariantCulture));
            }
        }
    }

    private static GameObject[] Shown()
    {
        return Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
    }

    private static T Find<T>() where T : Component
    {
        return Shown().Select(o => o.GetComponent<T>()).LastOrDefault(c => c != null) ?? throw new InvalidOperationException("Nothing shown holds a " + typeof(T).Name);
    }
}
