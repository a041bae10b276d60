/*
 * Runs a bingo round from start to result. Awake indexes the 75 board squares; BeginGame builds
 * fresh containers, deals a 5×5 card and starts a countdown, after which Update starts
 * CallNextNumber every timeBetweenCalls seconds. Each call draws the head of a shuffled, possibly
 * trimmed, deck of 0-based numbers, daubs it on the board, marks it on the card and adds a ball
 * that Update grows, slides and later shrinks away. Player clicks go through CheckMousePosition,
 * which daubs or undaubs card squares, claims bingo through HasBingo, or starts a round. A round
 * ends in EndGame, as a win on a valid claim or a loss when the deck runs out, and a key press
 * then brings back the play image.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Bingo : MonoBehaviour
{
	/// <summary>
	/// Indexed by card column (0–4) from FindGridPos, so it needs at least five entries; only image
	/// and daub are read here.
	/// </summary>
	public BallData[] ballData;
	/// <summary>
	/// Each entry lists [column,row] card cells forming one winning line; HasBingo tests them in
	/// order.
	/// </summary>
	public LineData[] bingoLines;
	/// <summary>
	/// Clips are picked by fixed index: 0 ball call, 1 countdown tick, 2 undaub and "GO", 3 daub, 4
	/// round start, 5 win, 6 loss, so at least seven entries are needed.
	/// </summary>
	public AudioInfo[] audioInfo;
	public UnityEngine.Transform bingoCard;
	public UnityEngine.Camera gamePadCam;
	public UnityEngine.GameObject ballPrefab;
	public TextMesh ballsLeftText;
	public UnityEngine.GameObject playImage;
	public UnityEngine.GameObject winnerImage;
	public UnityEngine.GameObject loserImage;
	/// <summary>
	/// Seconds of countdown before the first call; BeginGame loads it into timeTilNextCall and
	/// previousTime.
	/// </summary>
	public float waitToStart;
	public UnityEngine.Vector3 ballStart;
	/// <summary>
	/// Added to currentMovePosition on each call, so the ball row's x target moves this far per
	/// ball.
	/// </summary>
	public float ballSpacing;
	public float ballFadeSpeed;
	public float ballMoveSpeed;
	public float timeBetweenCalls;
	/// <summary>
	/// ShuffleNumbers trims any list longer than this to this many entries, both the 75-number deck
	/// and each column's 15-number pick list; GenerateCard reads five picks per column, so it must
	/// be at least 5.
	/// </summary>
	public int ballsPerRound;
	/// <summary>
	/// Mirrored to the PlayerPrefs key "isGameOver": 0 when a round begins, 1 when it ends.
	/// </summary>
	public System.Boolean isGameOver;
	public UnityEngine.Sprite centerDaub;
	public UnityEngine.Sprite flatDaub;
	/// <summary>
	/// Remaining deck of 0-based numbers; index 0 is the next number to be called.
	/// </summary>
	private UnityScript.Lang.Array numbersNotYetCalled;
	/// <summary>
	/// Numbers drawn this round, in call order, searched by HasCalledNumber.
	/// </summary>
	private UnityScript.Lang.Array numbersCalled;
	/// <summary>
	/// Board squares named "1" to "75", ordered so index n holds the square for 0-based number n.
	/// </summary>
	private UnityScript.Lang.Array numbersCalledPositions;
	/// <summary>
	/// Ball objects in call order; the last is the newest, the first is the next to shrink away.
	/// </summary>
	public UnityScript.Lang.Array ballList;
	/// <summary>
	/// Indexed [column, row]; column x holds numbers from x*15 to x*15+14, apart from the centre
	/// cell's 99.
	/// </summary>
	private CardData[,] myCard;
	/// <summary>
	/// Set when a daub completes a line; a claim click ends the round as a win only while it is
	/// true.
	/// </summary>
	private System.Boolean hasBingo;
	private System.Boolean inPlay;
	private System.Boolean bingoed;
	/// <summary>
	/// daubs and bingoBalls are containers rebuilt each round by GenerateParents and destroyed by
	/// EraseCard, taking their daubs and settled balls with them.
	/// </summary>
	private UnityEngine.GameObject daubs;
	private UnityEngine.GameObject bingoBalls;
	private UnityEngine.GameObject currentBall;
	/// <summary>
	/// World x that Update slides bingoBalls toward; BeginGame resets it to 0.
	/// </summary>
	private float currentMovePosition;
	/// <summary>
	/// Countdown to the next call; Update starts CallNextNumber when it reaches zero.
	/// </summary>
	private float timeTilNextCall;
	/// <summary>
	/// False until a round's first call, which is what lets OnGUI show the start countdown.
	/// </summary>
	private System.Boolean showingBalls;
	/// <summary>
	/// Last whole second OnGUI displayed, so a tick plays once per change rather than every frame.
	/// </summary>
	private int previousTime;
	/// <summary>
	/// thisAudioSource plays call and countdown sounds; bingoAudioSource, on the card, plays daub,
	/// round and result sounds.
	/// </summary>
	private UnityEngine.AudioSource thisAudioSource;
	private UnityEngine.AudioSource bingoAudioSource;
	public Bingo()
	{
		this.numbersNotYetCalled = new UnityScript.Lang.Array();
		this.numbersCalled = new UnityScript.Lang.Array();
		this.numbersCalledPositions = new UnityScript.Lang.Array();
		this.ballList = new UnityScript.Lang.Array();
	}
	/// <summary>
	/// Looks up the 75 board squares by name, puts them in numeric order and labels each with its
	/// 1-based number; playImage is shown so the first click can start a round.
	/// </summary>
	public virtual void Awake()
	{
		for (int i = 0; (i < 75); ++i)
		{
			this.numbersCalledPositions.Add(UnityEngine.GameObject.Find((i + 1).ToString()));
		}
		// Places each square at index (parsed name − 1), e.g. "12" at index 11.
		this.numbersCalledPositions = this.SortArrayByNumberName(this.numbersCalledPositions);
		UnityEngine.GameObject tempObject = null;
		for (int y = (int)(0); (y < 5); ++y)
		{
			for (int x = (int)(0); (x < 15); ++x)
			{
				// y*15+x visits indices 0..74 once each; the square at index 30 gets the text
				// "31".
				tempObject = ((UnityEngine.GameObject)(Boo.Lang.Runtime.RuntimeServices.Coerce(this.numbersCalledPositions[((y * 15) + x)], typeof(UnityEngine.GameObject))));
				((TextMesh)tempObject.GetComponent(typeof(TextMesh))).text = (((y * 15) + x) + 1).ToString();
			}
		}
		this.playImage.SetActive(true);
		this.thisAudioSource = ((UnityEngine.AudioSource)gameObject.GetComponent<UnityEngine.AudioSource>());
		this.bingoAudioSource = ((UnityEngine.AudioSource)bingoCard.GetComponent<UnityEngine.AudioSource>());
	}
	public virtual void Update()
	{
		// While a result image is up, board clicks are ignored and any key hides it and shows the
		// play image again.
		if (((this.winnerImage.activeSelf) || (this.loserImage.activeSelf)))
		{
			if (UnityEngine.Input.anyKeyDown)
			{
				if ((this.winnerImage.activeSelf))
				{
					this.winnerImage.SetActive(false);
				}
				if ((this.loserImage.activeSelf))
				{
					this.loserImage.SetActive(false);
				}
				this.playImage.SetActive(true);
			}
		}
		else
		{
			if ((UnityEngine.Input.GetMouseButtonDown((int)(0))))
			{
				this.CheckMousePosition();
			}
		}
		// Skipped before the first round and once EraseCard has destroyed the container.
		if (this.bingoBalls)
		{
			UnityEngine.GameObject ball = null;
			// Slides the ball row toward currentMovePosition at ballMoveSpeed units per second;
			// MoveTowards lands exactly on the target, so the comparison stops it.
			if ((this.bingoBalls.transform.position.x != this.currentMovePosition))
			{
				float newX = ((float)(UnityEngine.Mathf.MoveTowards(this.bingoBalls.transform.position.x, this.currentMovePosition, (this.ballMoveSpeed * UnityEngine.Time.deltaTime))));
				UnityEngine.Vector3 newPosition = ((UnityEngine.Vector3)(this.bingoBalls.transform.position));
				newPosition.x = newX;
				this.bingoBalls.transform.position = newPosition;
			}
			if ((this.ballList.Count > 0))
			{
				// The newest ball grows from scale zero to 1 at ballFadeSpeed per second and only
				// then is parented to bingoBalls, so it appears at ballStart and moves with the
				// row afterwards.
				ball = ((UnityEngine.GameObject)(Boo.Lang.Runtime.RuntimeServices.Coerce(this.ballList[(this.ballList.Count - 1)], typeof(UnityEngine.GameObject))));
				if ((ball.transform.localScale != new UnityEngine.Vector3((float)(1), (float)(1), (float)(1))))
				{
					ball.transform.localScale = ((UnityEngine.Vector3)(UnityEngine.Vector3.MoveTowards(ball.transform.localScale, new UnityEngine.Vector3((float)(1), (float)(1), (float)(1)), (this.ballFadeSpeed * UnityEngine.Time.deltaTime))));
				}
				else
				{
					if ((ball.transform.parent != this.bingoBalls.transform))
					{
						ball.transform.parent = this.bingoBalls.transform;
					}
				}
				// With more than six balls the oldest shrinks to zero, then is removed from the
				// list and destroyed; one ball at a time is shrunk.
				if ((this.ballList.Count > 6))
				{
					ball = ((UnityEngine.GameObject)(Boo.Lang.Runtime.RuntimeServices.Coerce(this.ballList[0], typeof(UnityEngine.GameObject))));
					if ((ball.transform.localScale != UnityEngine.Vector3.zero))
					{
						ball.transform.localScale = ((UnityEngine.Vector3)(UnityEngine.Vector3.MoveTowards(ball.transform.localScale, UnityEngine.Vector3.zero, (this.ballFadeSpeed * UnityEngine.Time.deltaTime))));
					}
					else
					{
						object oldBall = this.ballList[0];
						this.ballList.RemoveAt(0);
						UnityEngine.Object.Destroy(((UnityEngine.Object)(Boo.Lang.Runtime.RuntimeServices.Coerce(oldBall, typeof(UnityEngine.Object)))));
					}
				}
			}
		}
		// The first call comes after waitToStart and later ones every timeBetweenCalls seconds; an
		// empty deck is handled inside CallNextNumber, which ends the round.
		if ((this.inPlay))
		{
			if ((this.numbersNotYetCalled.Count > -(1)))
			{
				this.timeTilNextCall -= UnityEngine.Time.deltaTime;
				if ((this.timeTilNextCall <= 0))
				{
					this.StartCoroutine(this.CallNextNumber());
					this.timeTilNextCall = this.timeBetweenCalls;
				}
			}
			if ((this.showingBalls))
			{
				// Shows the remaining deck size, not the number of calls made.
				if ((this.ballsLeftText.text != this.numbersNotYetCalled.Count.ToString()))
				{
					this.ballsLeftText.text = this.numbersNotYetCalled.Count.ToString();
				}
			}
		}
		// Outside a round the balls-left text is blanked.
		if ((((!this.inPlay) && (this.ballsLeftText.text != "")) && (this.ballsLeftText.text != string.Empty)))
		{
			this.ballsLeftText.text = string.Empty;
		}
	}
	/// <summary>
	/// Sets hasNumber on the cell holding number; card numbers are unique (disjoint column ranges,
	/// distinct picks), so it stops at the first match, and a number not on the card changes
	/// nothing. The centre's 99 is never in the 0–74 deck.
	/// </summary>
	public virtual void TickNumberOnCardIfFound(int number)
	{
		for (int x = 0; (x < 5); ++x)
		{
			for (int y = 0; (y < 5); ++y)
			{
				if ((this.myCard[x, y].number == number))
				{
					if ((!this.myCard[x, y].hasNumber))
					{
						this.myCard[x, y].hasNumber = true;
					}
					return;
				}
			}
		}
	}
	/// <summary>
	/// Casts a ray up to 20 units from gamePadCam through the mouse and acts on the hit object's
	/// tag or identity; the checks run in order on the same hit.
	/// </summary>
	public virtual void CheckMousePosition()
	{
		UnityEngine.RaycastHit hitObject = default(UnityEngine.RaycastHit);
		UnityEngine.Ray ray = ((UnityEngine.Ray)(this.gamePadCam.ScreenPointToRay(UnityEngine.Input.mousePosition)));
		if ((UnityEngine.Physics.Raycast(ray, out hitObject, (float)(20))))
		{
			if (hitObject.collider.gameObject.CompareTag("Item") && this.inPlay)
			{
				// GetGridCoord returns (0,0), the top-left cell, for an object not on the card.
				UnityEngine.Vector2 xy = ((UnityEngine.Vector2)(this.GetGridCoord(((UnityEngine.GameObject)(hitObject.transform.gameObject)))));
				// A daubed square whose number has not been called is undaubed with clip 2; a
				// daubed square whose number was called matches neither branch and stays daubed.
				if ((!this.HasCalledNumber(this.myCard[((int)(xy.x)), ((int)(xy.y))].number)) && this.myCard[((int)(xy.x)), ((int)(xy.y))].clickedPosition)
				{
					this.myCard[((int)(xy.x)), ((int)(xy.y))].clickedPosition = false;
					UnityEngine.Object.Destroy(((UnityEngine.Object)(this.myCard[((int)(xy.x)), ((int)(xy.y))].daub)));
					this.myCard[((int)(xy.x)), ((int)(xy.y))].daub = null;
					this.bingoAudioSource.clip = ((UnityEngine.AudioClip)(this.audioInfo[2].clip));
					this.bingoAudioSource.Play();
					return;
				}
				// Daubing only sets clickedPosition; HasBingo also needs hasNumber, and hasBingo
				// is re-evaluated only here, on each new daub.
				if ((this.myCard[((int)(xy.x)), ((int)(xy.y))].clickedPosition != true))
				{
					this.myCard[((int)(xy.x)), ((int)(xy.y))].clickedPosition = true;
					this.myCard[((int)(xy.x)), ((int)(xy.y))].daub = ((UnityEngine.GameObject)(this.DaubPosition(((UnityEngine.GameObject)(hitObject.transform.gameObject)), false)));
					if (this.HasBingo())
					{
						this.hasBingo = true;
					}
				}
			}
			// Claim button: ends the round as a win only if hasBingo is set; otherwise it just
			// logs.
			if (hitObject.collider.gameObject.CompareTag("GameController") && this.inPlay)
			{
				if (this.hasBingo)
				{
					this.EndGame(1);
				}
				else
				{
					UnityEngine.MonoBehaviour.print("Do not have bingo");
				}
			}
			// Opens an external store page, only while no round is running.
			if (hitObject.collider.gameObject.CompareTag("StoreLink") && !this.inPlay)
			{
				UnityEngine.MonoBehaviour.print("Store Link");
				UnityEngine.Application.OpenURL("https://galsanor.example/?item=bingo");
			}
			// Clicking the play image starts a round; it is active only before a round and after a
			// result is dismissed, and raycasts do not hit inactive objects.
			if ((hitObject.collider.gameObject == this.playImage))
			{
				this.BeginGame();
			}
		}
	}
	/// <summary>
	/// Creates a daub sprite at pos under daubs, so daubs must already exist; special picks
	/// centerDaub and stays silent, otherwise flatDaub and clip 3 are used. sortingOrder −1 puts it
	/// behind sprites at the default order.
	/// </summary>
	public virtual UnityEngine.GameObject DaubPosition(UnityEngine.GameObject pos, bool special)
	{
		UnityEngine.GameObject newDaub = ((UnityEngine.GameObject)(new UnityEngine.GameObject()));
		newDaub.AddComponent<UnityEngine.SpriteRenderer>();
		UnityEngine.SpriteRenderer cRend = ((UnityEngine.SpriteRenderer)(newDaub.GetComponent<UnityEngine.SpriteRenderer>()));
		if ((!special))
		{
			cRend.sprite = this.flatDaub;
		}
		else
		{
			cRend.sprite = this.centerDaub;
		}
		cRend.sortingOrder = (int)(-(1));
		newDaub.transform.position = pos.transform.position;
		newDaub.transform.parent = this.daubs.transform;
		if ((!special))
		{
			this.bingoAudioSource.clip = ((UnityEngine.AudioClip)(this.audioInfo[3].clip));
			this.bingoAudioSource.Play();
		}
		return newDaub;
	}
	/// <summary>
	/// Replaces the per-round containers, destroying any left from a previous round.
	/// </summary>
	public virtual void GenerateParents()
	{
		if (this.daubs)
		{
			UnityEngine.Object.Destroy(((UnityEngine.Object)(this.daubs)));
		}
		this.daubs = ((UnityEngine.GameObject)(new UnityEngine.GameObject()));
		this.daubs.name = "Daubs";
		if (this.bingoBalls)
		{
			UnityEngine.Object.Destroy(((UnityEngine.Object)(this.bingoBalls)));
		}
		this.bingoBalls = ((UnityEngine.GameObject)(new UnityEngine.GameObject()));
		this.bingoBalls.name = "BingoBalls";
	}
	/// <summary>
	/// GenerateParents must run before GenerateCard, whose centre daub is parented to daubs;
	/// GenerateCard also reshuffles the deck. previousTime starts at the countdown's whole seconds,
	/// so with waitToStart 5 OnGUI's first frame shows "5" and plays no tick.
	/// </summary>
	public virtual void BeginGame()
	{
		this.isGameOver = false;
		UnityEngine.PlayerPrefs.SetInt("isGameOver", 0);
		this.GenerateParents();
		this.currentMovePosition = (float)(0);
		this.myCard = ((CardData[,])(this.GenerateCard()));
		this.inPlay = true;
		this.hasBingo = false;
		this.bingoed = false;
		this.timeTilNextCall = this.waitToStart;
		this.playImage.SetActive(false);
		this.previousTime = ((int)(this.waitToStart));
		this.bingoAudioSource.clip = ((UnityEngine.AudioClip)(this.audioInfo[4].clip));
		this.bingoAudioSource.Play();
	}
	/// <summary>
	/// won &gt; 0 shows the winner image with clip 5, won == 0 the loser image with clip 6;
	/// CheckMousePosition passes 1 and CallNextNumber passes 0.
	/// </summary>
	public virtual void EndGame(int won)
	{
		if ((won > 0))
		{
			this.winnerImage.SetActive(true);
			this.bingoAudioSource.clip = ((UnityEngine.AudioClip)(this.audioInfo[5].clip));
		}
		if ((won == 0))
		{
			this.loserImage.SetActive(true);
			this.bingoAudioSource.clip = ((UnityEngine.AudioClip)(this.audioInfo[6].clip));
		}
		this.bingoAudioSource.Play();
		// The ball list is replaced rather than cleared because the balls are destroyed together
		// with their "BingoBalls" parent in EraseCard. The newest joins that parent only once
		// grown, so it is destroyed here.
		if ((this.ballList.Count > 0))
		{
			UnityEngine.Object.Destroy(((UnityEngine.Object)(Boo.Lang.Runtime.RuntimeServices.Coerce(this.ballList[(this.ballList.Count - 1)], typeof(UnityEngine.Object)))));
		}
		this.ballList = new UnityScript.Lang.Array();
		this.hasBingo = false;
		this.bingoed = false;
		// Clearing inPlay stops the call timer in Update and blocks card and claim clicks.
		this.inPlay = false;
		this.showingBalls = false;
		this.EraseCard();
		if ((!this.isGameOver))
		{
			this.isGameOver = true;
			UnityEngine.PlayerPrefs.SetInt("isGameOver", 1);
		}
	}
	/// <summary>
	/// Destroys both containers with their daubs and settled balls and blanks the text of each
	/// child of bingoCard; myCard itself is left until the next GenerateCard.
	/// </summary>
	public virtual void EraseCard()
	{
		UnityEngine.Object.Destroy(((UnityEngine.Object)(this.daubs)));
		UnityEngine.Object.Destroy(((UnityEngine.Object)(this.bingoBalls)));
		foreach (UnityEngine.Transform num in this.bingoCard)
		{
			num.GetComponent<UnityEngine.TextMesh>().text = string.Empty;
		}
	}
	/// <summary>
	/// Reshuffles the deck, then fills the card column by column: column x takes five distinct
	/// values from a shuffled 0–14 list plus x*15, e.g. x = 3 with pick 7 gives 52, shown as "53".
	/// The centre gets 99, counts as called and daubed, and receives a centre daub at the object
	/// named "CC".
	/// </summary>
	public virtual CardData[,] GenerateCard()
	{
		this.ShuffleBingoBalls();
		CardData[,] card = ((CardData[,])(System.Array.CreateInstance(typeof(CardData), ((int[])(new int[] { (int)(5), (int)(5) })))));
		UnityEngine.GameObject tempObject = null;
		UnityScript.Lang.Array NumListTrans = new UnityScript.Lang.Array();
		foreach (UnityEngine.Transform num in this.bingoCard)
		{
			NumListTrans.Add(num);
		}
		// NumList is the same array as NumListTrans; sorting by name replaces each Transform entry
		// with a GameObject, which the coercion below relies on.
		UnityScript.Lang.Array NumList = NumListTrans;
		this.SortArrayByName(NumList);
		for (int x = (int)(0); (x < 5); ++x)
		{
			UnityScript.Lang.Array pickList = this.ShuffleNumbers(15);
			for (int y = (int)(0); (y < 5); ++y)
			{
				card[x, y] = new CardData();
				if ((x == 2 && y == 2))
				{
					card[x, y].number = (int)(99);
					card[x, y].hasNumber = true;
					card[x, y].clickedPosition = true;
					card[x, y].daub = this.DaubPosition(UnityEngine.GameObject.Find("CC"), true);
				}
				else
				{
					int pickListNum = default(int);
					pickListNum = ((int)(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(pickList[y])));
					card[x, y].number = ((int)(((x * 15) + pickListNum)));
					// Card squares come in sorted-name order, five per column, so index x*5+y maps
					// each square to its cell.
					tempObject = ((UnityEngine.GameObject)(Boo.Lang.Runtime.RuntimeServices.Coerce(NumList[((x * 5) + y)], typeof(UnityEngine.GameObject))));
					card[x, y].obj = ((UnityEngine.GameObject)(tempObject.gameObject));
					((TextMesh)tempObject.gameObject.GetComponent(typeof(TextMesh))).text = (card[x, y].number + 1).ToString();
				}
			}
		}
		return card;
	}
	/// <summary>
	/// Sorts the list in place by object name, replacing each Transform with the GameObject that
	/// GameObject.Find returns for that name.
	/// </summary>
	public virtual void SortArrayByName(UnityScript.Lang.Array myList)
	{
		UnityScript.Lang.Array sortContainer = new UnityScript.Lang.Array();
		UnityEngine.Transform aTransform = null;
		for (int i = (int)(0); (i < myList.Count); ++i)
		{
			aTransform = ((UnityEngine.Transform)(Boo.Lang.Runtime.RuntimeServices.Coerce(myList[i], typeof(UnityEngine.Transform))));
			sortContainer.Add(aTransform.name);
		}
		sortContainer.Sort();
		for (int i = (int)(0); (i < sortContainer.Count); ++i)
		{
			myList[i] = UnityEngine.GameObject.Find(((string)(Boo.Lang.Runtime.RuntimeServices.Coerce(sortContainer[i], typeof(string))))) as object;
		}
	}
	/// <summary>
	/// Returns a new list with each object at index parseInt(name) − 1; names must run from 1 to
	/// Count, and a repeated name overwrites the earlier object and leaves a null slot.
	/// </summary>
	public virtual UnityScript.Lang.Array SortArrayByNumberName(UnityScript.Lang.Array a)
	{
		int index = default(int);
		UnityEngine.GameObject tempGO = null;
		UnityEngine.GameObject[] sortedObjects = new UnityEngine.GameObject[(a.Count - 1) + 1];
		index = ((int)(0));
		while ((index < a.Count))
		{
			tempGO = ((UnityEngine.GameObject)(Boo.Lang.Runtime.RuntimeServices.Coerce(a[index], typeof(UnityEngine.GameObject))));
			sortedObjects[UnityScript.Lang.UnityBuiltins.parseInt(tempGO.name) - 1] = ((UnityEngine.GameObject)(Boo.Lang.Runtime.RuntimeServices.Coerce(a[index], typeof(UnityEngine.GameObject))));
			index += 1;
		}
		UnityScript.Lang.Array result = new UnityScript.Lang.Array();
		index = ((int)(0));
		while ((index < a.Count))
		{
			result.Add(sortedObjects[index]);
			index += 1;
		}
		return ((UnityScript.Lang.Array)(result));
	}
	/// <summary>
	/// Clears the calls and deals a fresh deck of 0–74 in random order, trimmed to ballsPerRound.
	/// </summary>
	public virtual void ShuffleBingoBalls()
	{
		this.numbersCalled.Clear();
		this.numbersNotYetCalled = ((UnityScript.Lang.Array)(this.ShuffleNumbers(75)));
	}
	/// <summary>
	/// Fisher–Yates shuffle of 0..max−1: Random.Range with int arguments excludes its upper bound,
	/// so j lies in 0..i. The list is then trimmed from the end, e.g. max 75 with ballsPerRound 40
	/// keeps the first 40 shuffled values; with ballsPerRound at or above max nothing is removed.
	/// </summary>
	public virtual UnityScript.Lang.Array ShuffleNumbers(int max)
	{
		UnityScript.Lang.Array numbersList = new UnityScript.Lang.Array();
		for (int i = (int)(0); (i < max); ++i)
		{
			numbersList.Add(i);
		}
		for (int i = (int)((max - 1)); (i > 0); --i)
		{
			int j = (int)(UnityEngine.Random.Range((int)(0), (int)(i + 1)));
			object temp = ((object)(numbersList[i]));
			numbersList[i] = numbersList[j];
			numbersList[j] = temp;
		}
		if (((numbersList.Count - this.ballsPerRound) > 0))
		{
			numbersList = ((UnityScript.Lang.Array)(this.RemoveLeftOverBalls(numbersList)));
		}
		return numbersList;
	}
	/// <summary>
	/// Removes Count − ballsPerRound entries from the end and returns the same list.
	/// </summary>
	public virtual UnityScript.Lang.Array RemoveLeftOverBalls(UnityScript.Lang.Array numbersList)
	{
		for (int i = (numbersList.Count - this.ballsPerRound); (i > 0); --i)
		{
			numbersList.RemoveAt((numbersList.Count - 1));
		}
		return numbersList;
	}
	/// <summary>
	/// Linear search of the calls, comparing boxed numbers by value.
	/// </summary>
	public virtual System.Boolean HasCalledNumber(int number)
	{
		for (int i = 0; (i < this.numbersCalled.Count); ++i)
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(number, this.numbersCalled[i]))
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Ends the round as a loss if the deck is empty; otherwise plays the call sound, waits 0.25 s,
	/// then shows the head number on a new ball, daubs its board square with its column's sprite,
	/// marks the card and moves the number to numbersCalled.
	/// </summary>
	public virtual System.Collections.IEnumerator CallNextNumber()
	{
		UnityEngine.GameObject obj = null;
		UnityEngine.GameObject calledDaub = null;
		UnityEngine.Vector2 pos = default(UnityEngine.Vector2);
		UnityEngine.SpriteRenderer cRend = null;
		UnityEngine.GameObject go = null;
		if ((this.numbersNotYetCalled.Count == 0))
		{
			this.EndGame((int)(0));
			yield break;
		}
		if ((this.showingBalls) != true)
		{
			this.showingBalls = true;
		}
		obj = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.ballPrefab, this.ballStart, UnityEngine.Quaternion.identity)));
		calledDaub = ((UnityEngine.GameObject)(new UnityEngine.GameObject()));
		// The row target advances as soon as the ball exists, before the delay.
		this.currentMovePosition += this.ballSpacing;
		this.thisAudioSource.clip = ((UnityEngine.AudioClip)(this.audioInfo[0].clip));
		this.thisAudioSource.Play();
		yield return new UnityEngine.WaitForSeconds((float)(0.25));
		// A round that ended during the wait takes this call's ball and daub away with it.
		if ((!this.inPlay))
		{
			UnityEngine.Object.Destroy(((UnityEngine.Object)(obj)));
			UnityEngine.Object.Destroy(((UnityEngine.Object)(calledDaub)));
			yield break;
		}
		// The head is read after the wait; FindGridPos's x is the column (0–4) used to index
		// ballData.
		pos = ((UnityEngine.Vector2)(this.FindGridPos(((int)(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.numbersNotYetCalled[0]))))));
		int ballNumber = default(int);
		ballNumber = ((int)(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.numbersNotYetCalled[0])));
		obj.GetComponent<UnityEngine.TextMesh>().text = (ballNumber + 1).ToString();
		((UnityEngine.SpriteRenderer)obj.transform.GetChild((int)(0)).GetComponent<UnityEngine.SpriteRenderer>()).sprite = ((UnityEngine.Sprite)(this.ballData[((int)(pos.x))].image));
		calledDaub.AddComponent<UnityEngine.SpriteRenderer>();
		cRend = ((UnityEngine.SpriteRenderer)(calledDaub.GetComponent<UnityEngine.SpriteRenderer>()));
		cRend.sprite = ((UnityEngine.Sprite)(this.ballData[((int)(pos.x))].daub));
		cRend.sortingOrder = (int)(-(1));
		go = ((UnityEngine.GameObject)(Boo.Lang.Runtime.RuntimeServices.Coerce(this.numbersCalledPositions[((int)(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.numbersNotYetCalled[0])))], typeof(UnityEngine.GameObject))));
		calledDaub.transform.position = go.transform.position;
		// Starts at scale zero so Update can grow it and later parent it to bingoBalls.
		obj.transform.localScale = UnityEngine.Vector3.zero;
		this.ballList.Add(obj);
		calledDaub.transform.localScale = new UnityEngine.Vector3((float)(1), (float)(1), (float)(1));
		calledDaub.transform.parent = this.daubs.transform;
		// Only sets hasNumber; the player still has to daub the square for it to count toward a
		// line.
		this.TickNumberOnCardIfFound(((int)(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.numbersNotYetCalled[0]))));
		this.numbersCalled.Add(this.numbersNotYetCalled[0]);
		this.numbersNotYetCalled.RemoveAt(0);
		yield return null;
	}
	/// <summary>
	/// Maps a 0-based number to (column, row) at 15 numbers per column, e.g. 47 gives (3, 2); every
	/// value from 60 upward goes to column 4.
	/// </summary>
	public virtual UnityEngine.Vector2 FindGridPos(int number)
	{
		UnityEngine.Vector2 gridPos = default(UnityEngine.Vector2);
		if ((number < 15))
		{
			gridPos = new UnityEngine.Vector2((float)(0), (float)(number));
		}
		if (((number > 14) && (number < 30)))
		{
			gridPos = new UnityEngine.Vector2((float)(1), (float)(number - 15));
		}
		if (((number > 29) && (number < 45)))
		{
			gridPos = new UnityEngine.Vector2((float)(2), (float)(number - 30));
		}
		if (((number > 44) && (number < 60)))
		{
			gridPos = new UnityEngine.Vector2((float)(3), (float)(number - 45));
		}
		if ((number > 59))
		{
			gridPos = new UnityEngine.Vector2((float)(4), (float)(number - 60));
		}
		return gridPos;
	}
	/// <summary>
	/// True when some line has every cell both called and daubed; the inner loop breaks at the
	/// first unmet cell and returns only on reaching a line's last cell, so a line with no cells
	/// never wins.
	/// </summary>
	public virtual System.Boolean HasBingo()
	{
		for (int i = (int)(0); (i < this.bingoLines.Length); ++i)
		{
			for (int j = (int)(0); (j < this.bingoLines[i].line.Length); ++j)
			{
				UnityEngine.Vector2 xy = ((UnityEngine.Vector2)(this.bingoLines[i].line[j]));
				if (this.myCard[((int)(xy.x)), ((int)(xy.y))].hasNumber && this.myCard[((int)(xy.x)), ((int)(xy.y))].clickedPosition)
				{
					if ((j == this.bingoLines[i].line.Length - 1))
					{
						return true;
					}
				}
				else
				{
					break;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Finds the card cell whose square is obj; when obj is not on the card or no round is running,
	/// the default (0,0) is returned.
	/// </summary>
	public virtual UnityEngine.Vector2 GetGridCoord(UnityEngine.GameObject obj)
	{
		UnityEngine.Vector2 gridPos = default(UnityEngine.Vector2);
		for (int x = (int)(0); (x < 5); ++x)
		{
			for (int y = (int)(0); (y < 5); ++y)
			{
				if (((this.inPlay)) && ((this.myCard[x, y].obj == obj)))
				{
					return ((UnityEngine.Vector2)(new UnityEngine.Vector2((float)(x), (float)(y))));
				}
			}
		}
		return ((UnityEngine.Vector2)(gridPos));
	}
	/// <summary>
	/// Draws the start countdown in a 160×100 box at screen centre, only between BeginGame and the
	/// round's first call.
	/// </summary>
	public virtual void OnGUI()
	{
		float buttonSize = (float)(60);
		UnityEngine.GUI.color = UnityEngine.Color.red;
		UnityEngine.GUI.skin.label.alignment = UnityEngine.TextAnchor.MiddleCenter;
		if (((this.inPlay)) && !this.showingBalls)
		{
			UnityEngine.GUI.Box(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 80), (float)(UnityEngine.Screen.height / 2 - 50), (float)(160), (float)(100)), string.Empty);
			UnityEngine.GUI.skin.label.fontSize = (int)(buttonSize);
			// "n0" rounds to a whole number, e.g. 3.4 gives "3" and 0.4 gives "0"; clip 1 plays
			// each time that number changes, clip 2 when it reaches 0.
			string wait = ((string)(this.timeTilNextCall.ToString("n0")));
			int i_wait = (int)(UnityScript.Lang.UnityBuiltins.parseInt(wait));
			if ((this.previousTime != i_wait))
			{
				if ((i_wait != 0))
				{
					this.thisAudioSource.clip = ((UnityEngine.AudioClip)(this.audioInfo[1].clip));
				}
				else
				{
					this.thisAudioSource.clip = ((UnityEngine.AudioClip)(this.audioInfo[2].clip));
				}
				this.thisAudioSource.Play();
				this.previousTime = ((int)(i_wait));
			}
			// Red above 3, yellow from 1 to 3, and "GO" in green once the rounded value is 0.
			if ((i_wait > 0))
			{
				if ((i_wait < 4))
				{
					UnityEngine.GUI.color = UnityEngine.Color.yellow;
				}
				UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 80), (float)(UnityEngine.Screen.height / 2 - 50), (float)(160), (float)(100)), this.timeTilNextCall.ToString("n0"));
			}
			else
			{
				UnityEngine.GUI.color = UnityEngine.Color.green;
				UnityEngine.GUI.Label(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - 80), (float)(UnityEngine.Screen.height / 2 - 50), (float)(160), (float)(100)), ((string)("GO")));
			}
		}
	}
}
