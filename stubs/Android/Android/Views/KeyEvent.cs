// Stand-in of Android.Views (Mono.Android): key events, windows and views. Key codes keep
// Android's values.
namespace Android.Views;

public enum KeyEventActions
{
    Down = 0,
    Up = 1
}

public enum Keycode
{
    Num0 = 7, Num1 = 8, Num2 = 9, Num3 = 10, Num4 = 11, Num5 = 12, Num6 = 13, Num7 = 14, Num8 = 15, Num9 = 16,
    DpadLeft = 21, DpadRight = 22,
    A = 29, B = 30, C = 31, D = 32, E = 33, F = 34, G = 35, H = 36, I = 37, J = 38, K = 39, L = 40, M = 41,
    N = 42, O = 43, P = 44, Q = 45, R = 46, S = 47, T = 48, U = 49, V = 50, W = 51, X = 52, Y = 53, Z = 54,
    Period = 56, ShiftLeft = 59, Tab = 61, Space = 62, Enter = 66, Minus = 69, Slash = 76,
    ButtonL1 = 102, ButtonR1 = 103, Escape = 111, CtrlLeft = 113,
    Numpad0 = 144, Numpad1 = 145, Numpad2 = 146, Numpad3 = 147, Numpad4 = 148,
    Numpad5 = 149, Numpad6 = 150, Numpad7 = 151, Numpad8 = 152, Numpad9 = 153
}

public class KeyEvent
{
    public KeyEvent(KeyEventActions action, Keycode code)
    {
        Action = action;
        KeyCode = code;
    }

    public KeyEventActions Action { get; }

    public Keycode KeyCode { get; }

    /// <summary>The character the key types, as a scanner's keyboard wedge sends it (upper-case letters); 0 for a modifier key.</summary>
    public int UnicodeChar => KeyCode switch
    {
        >= Keycode.Num0 and <= Keycode.Num9 => '0' + (KeyCode - Keycode.Num0),
        >= Keycode.Numpad0 and <= Keycode.Numpad9 => '0' + (KeyCode - Keycode.Numpad0),
        >= Keycode.A and <= Keycode.Z => 'A' + (KeyCode - Keycode.A),
        Keycode.Period => '.',
        Keycode.Space => ' ',
        Keycode.Minus => '-',
        Keycode.Slash => '/',
        _ => 0
    };
}

public enum WindowInsetsControllerBehavior
{
    Default = 1,
    ShowTransientBarsBySwipe = 2
}

public class View
{
}

public class Window
{
    public View DecorView { get; } = new View();
}
