/*
 * Drives the game's scripts from a console in place of the engine and a player. Main either runs
 * the RemoteSettings example on its arguments, or registers two scenes built in code, loads the
 * menu and reads commands until end of input or quit. Run turns each command into Host frames, a
 * key release or pause, or a reflective call, set or print on a named object's component. Board
 * and Boost read LevelManager.THIS, so they need the game scene loaded first.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part for the game's scripts. It builds the scenes in code, runs frames, and passes each
/// typed command on as the engine or a player would. "settings KEY [key=value ...]" runs the RemoteSettings example.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// A lone "settings" with no key falls through to the normal start, since the key must be
		// args[1].
		if (args.Length > 1 && args[0] == "settings")
		{
			Settings(args[1], args.Skip(2).ToArray());
			return;
		}
		Start();
		Console.WriteLine("Commands: wait S | key NAME | pause | resume | click OBJECT COMPONENT METHOD [ARG] | show OBJECT | "
			+ "set OBJECT COMPONENT FIELD VALUE | print OBJECT COMPONENT MEMBER | board | boost TYPE COL ROW | quit");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
	}

	static void Settings(string key, string[] pairs)
	{
		// Each pair splits at its first '=' only, so "a=b=c" gives key a and value "b=c". A pair
		// with no '=' fails on p[1], and a repeated key fails in ToDictionary; this runs outside
		// Run's catch.
		JavaSettings java = new JavaSettings(pairs.Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p[1]));
		// AndroidJavaObject lets RemoteSettings reach JavaSettings' get overloads, picked by name
		// and argument count.
		AppBrainSdk.RemoteSettings settings = new AppBrainSdk.RemoteSettings(new AndroidJavaObject(java));
		Console.WriteLine("Get(" + key + ") = " + settings.Get(key));
		Console.WriteLine("Get(" + key + ", default) = " + settings.Get(key, "default"));
	}

	public static void Start()
	{
		// The builders must be registered before Host.Start loads "menu". The single Frame after
		// it sends Start to every live script, so the menu is running before the first command.
		Host.scenes["menu"] = Menu;
		Host.scenes["game"] = Game;
		Host.Start("menu");
		Host.Frame();
	}

	static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject made = new GameObject(name, components);
		made.transform.SetParent(parent);
		return made;
	}

	static void Menu()
	{
		// The scene builders run while Host is building, so no Awake happens until Menu returns.
		// Fields set here are in place when Awake reads them.
		SoundBase sound = Make("Ads", null, typeof(AudioSource), typeof(AdController), typeof(InGameFBAd), typeof(InitScript), typeof(SoundBase)).GetComponent<SoundBase>();
		sound.click = new AudioClip { name = "click" };
		sound.explosion = new AudioClip { name = "explosion" };
		Make("TargetHolder", null, typeof(TargetHolder));

		ExitCode exit = Make("Menu", null, typeof(ExitCode)).GetComponent<ExitCode>();
		exit.AlertPopup = Make("AlertPopup", null);
		Transform panel = Make("Panel", exit.AlertPopup.transform).transform;
		Make("Background", panel, typeof(RectTransform));
		Make("Headline", panel, typeof(RectTransform));
		exit.AlertPopup.SetActive(false);
		exit.popupView = Make("PopupExitHtml", null, typeof(WebViewPopupExit)).GetComponent<WebViewPopupExit>();
		// The popup starts inactive, so its WebViewPopupExit is not awoken at load. It wakes when
		// show or showPopupExitHtml activates it.
		exit.popupView.gameObject.SetActive(false);
		exit.loadingScreen = Make("LoadingScreen", null);
		exit.bar = Make("Bar", exit.loadingScreen.transform, typeof(Image)).GetComponent<Image>();
		exit.bar.fillAmount = 0;
		exit.loadingScreen.SetActive(false);
		exit.playButton = Make("PlayButton", null, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
		exit.playButton.transform.position = new Vector3(-400, 0, 0);
		exit.moreGamesUrl = "https://example.com/more-games";

		Make("Players", null);
		Transform canvas = Make("canvasNative", null).transform;
		Make("HTMLInterstitial", canvas, typeof(WebViewInterstitial));
		Make("OfferWall", canvas, typeof(OfferWall));
	}

	static void Game()
	{
		// LevelManager builds its board in Awake, which runs only after Game returns. With the
		// default 9 by 9 board, squares sit at x 0 to 8 and y 0 to -8.
		LevelManager level = Make("LevelManager", null, typeof(LevelManager)).GetComponent<LevelManager>();
		level.SpiralEffectPrefab = Make("SpiralEffect", null);
		level.SpiralEffectPrefab.SetActive(false);
		// The scene's own ad controller, there so that the scene can also be started alone.
		Make("GameAds", null, typeof(AdController));

		CameraShake shake = Make("MainCamera", null, typeof(Camera), typeof(CameraShake)).GetComponent<CameraShake>();
		// (4, -4) is the middle of that board: column 4 and row 4 of 0 to 8.
		shake.transform.position = new Vector3(4, -4, -10);
		shake.shakeAmt = 0.1f;
		BossAnimation boss = Make("Boss", null, typeof(BossAnimation)).GetComponent<BossAnimation>();
		boss.transform.position = new Vector3(4, 8, 0);
		boss.shake = shake;
		boss.yValue = 2;
		Make("BossFace", boss.transform).SetActive(false);

		Make("Rocket", null, typeof(Rocket)).SetActive(false);
		BoostHelp help = Make("BoostHelp", null, typeof(BoostHelp)).GetComponent<BoostHelp>();
		help.hand = (RectTransform)Make("Hand", help.transform, typeof(RectTransform)).transform;
		help.gameObject.SetActive(false);

		Tutorial tutorial = Make("Tutorial", null, typeof(Image), typeof(Tutorial)).GetComponent<Tutorial>();
		tutorial.sprites = new[] { new Sprite { name = "Page1" }, new Sprite { name = "Page2" }, new Sprite { name = "Page3" } };
		tutorial.image = tutorial.GetComponent<Image>();
		// The first of the three pages is shown from the start.
		tutorial.image.sprite = tutorial.sprites[0];
		Make("Background", null, typeof(Image), typeof(Background)).GetComponent<Background>().pictures = new[] { new Sprite { name = "LevelPicture" } };
	}

	public static void Run(string line)
	{
		// Empty entries are dropped, so extra spaces do no harm. A missing word throws
		// IndexOutOfRange, which the catch prints as a message without leaving the command loop.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0])
			{
				// At 0.02 s a frame, "wait 1" runs 50 frames.
				case "wait": Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
				// The key counts as released for this one Frame only, because Frame clears
				// Input.released at its end.
				case "key": Host.ReleaseKey(Enum.Parse<KeyCode>(w[1])); Host.Frame(); break;
				case "pause": case "resume": Host.Pause(w[0] == "pause"); break;
				case "show": Find(w[1]).SetActive(true); break;
				case "click": Click(Resolve(w[1], w[2]), w[3], w.Skip(4).ToArray()); break;
				case "set": Set(Resolve(w[1], w[2]), w[3], w.Length > 4 ? w[4] : ""); break;
				case "print": Print(Resolve(w[1], w[2]), w[3]); break;
				case "board": Board(); break;
				// Enum.Parse is case-sensitive here: Bomb or Random_color.
				case "boost": Boost(Enum.Parse<BoostType>(w[1]), int.Parse(w[2]), int.Parse(w[3])); break;
				default: Console.WriteLine("Unknown command: " + w[0]); break;
			}
		}
		catch (Exception e)
		{
			// Reflection wraps a script's exception in TargetInvocationException, so the inner
			// one's message is printed.
			Console.WriteLine((e is TargetInvocationException ? e.InnerException : e).Message);
		}
	}

	/// <summary>
	/// Host.Find also returns inactive objects, so show and click can reach hidden ones.
	/// </summary>
	static GameObject Find(string name) => Host.Find(name) ?? throw new ArgumentException("No object " + name);

	/// <summary>
	/// The word "GameObject" targets the object itself; any other word must match a component's
	/// class name exactly.
	/// </summary>
	static object Resolve(string name, string component) => component == "GameObject" ? Find(name)
		: (object)Find(name).GetComponent(component) ?? throw new ArgumentException("No component " + component + " on " + name);

	/// <summary>
	/// Enums parse by member name. Other types convert with the invariant culture, so "0.5" always
	/// means a half.
	/// </summary>
	static object Convert(string value, Type type) =>
		type.IsEnum ? Enum.Parse(type, value) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

	/// <summary>
	/// Only public fields and properties count, instance or static; a method of that name is
	/// skipped.
	/// </summary>
	static MemberInfo Member(object target, string name) =>
		target.GetType().GetMember(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.FirstOrDefault(m => m is FieldInfo || m is PropertyInfo) ?? throw new ArgumentException("No member " + name + " on " + target.GetType().Name);

	static void Click(object target, string method, string[] args)
	{
		// The method is found by name alone, and words convert to each parameter's type in order.
		// Extra words are ignored, and too few throw.
		MethodInfo called = target.GetType().GetMethod(method) ?? throw new ArgumentException("No method " + method + " on " + target.GetType().Name);
		called.Invoke(target, called.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
	}

	static void Set(object target, string name, string value)
	{
		MemberInfo member = Member(target, name);
		// A set with no value passes "", which converts only to a string member.
		if (member is FieldInfo field) field.SetValue(target, Convert(value, field.FieldType));
		else ((PropertyInfo)member).SetValue(target, Convert(value, ((PropertyInfo)member).PropertyType));
	}

	static void Print(object target, string name)
	{
		MemberInfo member = Member(target, name);
		Console.WriteLine(name + " = " + (member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target)));
	}

	static void Board()
	{
		LevelManager level = LevelManager.THIS;
		// One line per row from the top, each square's colour digit or '.' when empty. With
		// colorLimit 5, every digit is 0 to 4.
		if (level == null) throw new InvalidOperationException("No board: the game scene is not loaded");
		for (int row = 0; row < level.maxRows; row++)
			Console.WriteLine(string.Concat(Enumerable.Range(0, level.maxCols).Select(col => level.GetSquare(col, row, true).item?.color.ToString() ?? ".")));
	}

	// What a boost button and its animation do: the animation ends after a second.
	static void Boost(BoostType type, int col, int row)
	{
		// Off the board, GetSquare logs and returns null, so the next line throws and Run prints
		// the error.
		LevelManager.THIS.ActivatedBoost = new BoostProduct { type = type };
		BoostAnimation animation = Make("BoostAnimation", null, typeof(BoostAnimation)).GetComponent<BoostAnimation>();
		animation.square = LevelManager.THIS.GetSquare(col, row, true);
		animation.transform.position = animation.square.transform.position;
		animation.ShowEffect();
		// Finish steps once at once and then waits: OnFinished comes 50 frames later, and only if
		// later commands run those frames.
		animation.StartCoroutine(Finish(animation, type));
	}

	static IEnumerator Finish(BoostAnimation animation, BoostType type)
	{
		yield return new WaitForSeconds(1);
		animation.OnFinished(type);
	}
}
