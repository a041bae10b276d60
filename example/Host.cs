// The example host: builds the objects the game's scene would hold, then plays it from typed commands,
// one frame of FrameTime seconds at a time, as the engine would.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Host
{
	/// <summary>
	/// Every frame the host runs advances time by this many seconds, so "wait 5.2" becomes
	/// Math.Round(5.2 / 0.02) = 260 frames.
	/// </summary>
	public const float FrameTime = 0.02f;
	public Bingo bingo;

	public Host()
	{
		// LoadScene first destroys every live object, so a new Host replaces the previous scene;
		// Build then sets all of Bingo's fields before Awake is called on it.
		Engine.LoadScene(this.Build);
	}

	/// <summary>
	/// The position is set before the parent, and the parent setter keeps the world position, so x
	/// and y stay world coordinates even under a parent.
	/// </summary>
	private static GameObject Make(string name, float x, float y, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// The Collider is what lets a click's raycast find the object; the tag sets it apart from
	/// other clickable objects, such as the card cells tagged Item.
	/// </summary>
	private static GameObject Clickable(string name, float x, float y, string tag = "Untagged")
	{
		GameObject go = Make(name, x, y);
		go.AddComponent<Collider>();
		go.tag = tag;
		return go;
	}

	private void Build()
	{
		GameObject camera = Make("Camera", 0, 0);
		// At z -10 the camera's rays start in front of every object at z 0, and Physics.Raycast
		// only counts objects at or beyond the ray's z.
		camera.transform.position = new Vector3(0, 0, -10);
		// Board slots "1".."75", fifteen a row.
		for (int i = 0; i < 75; i++)
		{
			// Slot i sits at x 20 + i % 15 * 2 and y -i / 15 * 2, so i 16 (slot "17") is at (22,
			// -2), clear of the card at x 0 to 8.
			Make((i + 1).ToString(), 20 + i % 15 * 2, -i / 15 * 2).AddComponent<TextMesh>();
		}
		// Card cells: column letter then row letter, "AA".."EE".
		GameObject card = Make("Card", 0, 0);
		card.AddComponent<AudioSource>();
		for (int x = 0; x < 5; x++)
		{
			for (int y = 0; y < 5; y++)
			{
				// Cells are two units apart, so each one-unit collider box covers only its own
				// cell, and a click at a cell's position hits nothing else.
				GameObject cell = Make(Cell(x, y), x * 2, -y * 2, card.transform);
				cell.AddComponent<TextMesh>();
				cell.AddComponent<Collider>();
				cell.tag = "Item";
			}
		}
		// The ball prefab is an asset, not part of the scene: it sits under an inactive holder.
		GameObject prefabs = Make("Prefabs", 0, 0);
		prefabs.SetActive(false);
		// Instantiate copies the ball's own activeSelf, which is true, and puts the copy at the
		// scene root, so clones are active though this holder is not.
		GameObject ball = Make("Ball", 0, 0, prefabs.transform);
		ball.AddComponent<TextMesh>();
		Make("Image", 0, 0, ball.transform).AddComponent<SpriteRenderer>();

		GameObject game = Make("Game", 0, 0);
		game.AddComponent<AudioSource>();
		this.bingo = game.AddComponent<Bingo>();
		this.bingo.ballData = "BINGO".Select(c => new BallData { Name = c.ToString(), image = new Sprite(c + " ball"), daub = new Sprite(c + " daub") }).ToArray();
		// Twelve lines of five (column, row) cells: five columns, five rows and two diagonals;
		// "diagonal up" runs (0,4), (1,3) and so on to (4,0).
		this.bingo.bingoLines = Enumerable.Range(0, 5).Select(x => Line("column " + x, i => new Vector2(x, i)))
			.Concat(Enumerable.Range(0, 5).Select(y => Line("row " + y, i => new Vector2(i, y))))
			.Append(Line("diagonal down", i => new Vector2(i, i)))
			.Append(Line("diagonal up", i => new Vector2(i, 4 - i))).ToArray();
		this.bingo.audioInfo = new[] { "ball", "tick", "go", "daub", "start", "win", "lose" }
			.Select(name => new AudioInfo { Name = name, clip = new AudioClip(name), volume = 1 }).ToArray();
		this.bingo.bingoCard = card.transform;
		this.bingo.gamePadCam = camera.AddComponent<Camera>();
		this.bingo.ballPrefab = ball;
		this.bingo.ballsLeftText = Make("BallsLeft", -4, 4).AddComponent<TextMesh>();
		this.bingo.playImage = Clickable("Play", 4, 4);
		this.bingo.winnerImage = Make("Winner", 4, 4);
		this.bingo.loserImage = Make("Loser", 4, 4);
		this.bingo.winnerImage.SetActive(false);
		this.bingo.loserImage.SetActive(false);
		Clickable("Claim", -4, 0, "GameController");
		Clickable("Store", -4, -4, "StoreLink");
		this.bingo.waitToStart = 5;
		this.bingo.timeBetweenCalls = 2;
		this.bingo.ballsPerRound = 75;
		this.bingo.ballStart = new Vector3(10, 8, 0);
		this.bingo.ballSpacing = -2;
		this.bingo.ballFadeSpeed = 2;
		this.bingo.ballMoveSpeed = 4;
		this.bingo.centerDaub = new Sprite("centre daub");
		this.bingo.flatDaub = new Sprite("daub");
	}

	private static LineData Line(string name, Func<int, Vector2> cell) =>
		new LineData { Name = name, line = Enumerable.Range(0, 5).Select(cell).ToArray() };

	/// <summary>Runs one typed command; an unknown command or name prints one line saying so.</summary>
	public void Run(string command)
	{
		// Splits into at most two words, so a name with spaces stays whole in words[1]; an empty
		// or blank command gives no words, a null verb and the unknown-command line.
		string[] words = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string verb = words.FirstOrDefault();
		if (verb == "click" && words.Length == 2)
		{
			GameObject target = GameObject.Find(words[1]);
			if (target == null)
			{
				Console.WriteLine("nothing named " + words[1] + " to click");
				return;
			}
			// Camera.ScreenPointToRay turns this into a ray at the same x and y, so the click
			// reaches the target only if it has a Collider and no nearer collider covers it.
			Input.mousePosition = target.transform.position;
			Input.mouseDown = true;
			Engine.Frame(FrameTime);
		}
		else if (verb == "key" && words.Length == 1)
		{
			Input.anyKeyDown = true;
			Engine.Frame(FrameTime);
		}
		else if (verb == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			// A wait of up to half a frame rounds to zero frames (Math.Round sends 0.5 to 0), as
			// does a negative one, so nothing runs.
			for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
			{
				Engine.Frame(FrameTime);
			}
		}
		else
		{
			Console.WriteLine("unknown command: " + command);
		}
	}

	/// <summary>True when a daub lies on the object: daubs sit at the position of what they mark.</summary>
	public static bool Daubed(GameObject go)
	{
		GameObject daubs = GameObject.Find("Daubs");
		// Matches by exact position; with no object named Daubs there are no daubs and the answer
		// is false.
		return daubs != null && daubs.transform.Cast<Transform>().Any(daub => daub.position == go.transform.position);
	}

	/// <summary>The name of the card cell at column x, row y.</summary>
	public static string Cell(int x, int y) => "ABCDE"[x].ToString() + "ABCDE"[y];

	public static string Text(GameObject go) => go.GetComponent<TextMesh>().text;

	/// <summary>Prints what the screen shows.</summary>
	public void Show()
	{
		Console.WriteLine("card:  B   I   N   G   O   (* daubed)");
		for (int y = 0; y < 5; y++)
		{
			// Each cell takes four characters: its text, or "--" when empty, padded to three, then
			// "*" when daubed.
			Console.WriteLine("     " + string.Concat(Enumerable.Range(0, 5).Select(x => GameObject.Find(Cell(x, y)))
				.Select(cell => (Text(cell) == "" ? "--" : Text(cell)).PadLeft(3) + (Daubed(cell) ? "*" : " "))));
		}
		Console.WriteLine("board daubs: " + string.Join(" ", Enumerable.Range(1, 75).Where(n => Daubed(GameObject.Find(n.ToString())))));
		Console.WriteLine("balls left: " + this.bingo.ballsLeftText.text);
		Console.WriteLine("ball strip: " + string.Join(" ", this.bingo.ballList.Cast<GameObject>().Select(ball =>
			Text(ball) + "@" + ball.transform.position.x.ToString("0.##", CultureInfo.InvariantCulture)
			+ (ball.transform.localScale.x == 1 ? "" : "(scale " + ball.transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture) + ")"))));
		// The play prompt takes precedence over win, and win over lose; with none of them active
		// it prints "round".
		Console.WriteLine("screen: " + (this.bingo.playImage.activeSelf ? "play prompt" : this.bingo.winnerImage.activeSelf ? "win" : this.bingo.loserImage.activeSelf ? "lose" : "round")
			+ ", isGameOver " + PlayerPrefs.GetInt("isGameOver"));
	}

	public static void Main()
	{
		Host host = new Host();
		Console.WriteLine("board: " + string.Join(" ", Enumerable.Range(1, 75).Select(n => Text(GameObject.Find(n.ToString())))));
		host.Show();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Console.WriteLine("> " + line);
			host.Run(line);
			host.Show();
		}
	}
}
