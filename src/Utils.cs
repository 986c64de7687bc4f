/*
 * Runs card, sprite and text animations and timed repeats through one hidden component that the
 * static constructor puts on a persistent game object, so the static methods work from any scene
 * without setup. Each public static method only forwards to a private instance method. Effects
 * that must happen later, such as a card's new draw layer, new face or move callback, wait in FIFO
 * queues that a timed Invoke or an animation completion pops. Repeaters keep per-id state in an
 * array and are driven by InvokeRepeating through method names. setSPManagerRef has to be called
 * before createSprite, and dropPending clears every queue, Invoke and repeater.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Utils : MonoBehaviour
{
	/// <summary>
	/// Pairs a card with one int; both properties return that same value, read as a draw layer from
	/// the layer queue and as a face frame from the face queue.
	/// </summary>
	private struct CardInfo
	{
		public GameObject card;
		private int intVal;
		
		public int layer	{ get{ return intVal; } }
		public int cardId	{ get{ return intVal; } }
		
		public CardInfo(GameObject _goCard, int _intVal)
		{
			card	= _goCard;
			intVal	= _intVal;
		}
	}

	public delegate void SimpleDelegate();
	public delegate void RepeatingDelegate(int _iteration);

	/// <summary>
	/// State of one repeater slot: curIter counts the repeat callbacks already made, numIter is how
	/// many were asked for.
	/// </summary>
	private struct RepeaterInfo
	{
		public int curIter;
		public int numIter;
		public RepeatingDelegate cbOnRepeat;
		public SimpleDelegate	 cbOnDone;
		
		public RepeaterInfo(int _curIter, int _numIter,
							RepeatingDelegate _cbOnRepeat, SimpleDelegate _cbOnDone)
		{
			curIter		= _curIter;
			numIter		= _numIter;
			cbOnRepeat	= _cbOnRepeat;
			cbOnDone	= _cbOnDone;
		}
	}

	//--------------------------------------------------------------
	// Singleton
	//--------------------------------------------------------------

	private static Utils ms_instance;
	
	//--------------------------------------------------------------
	// All
	//--------------------------------------------------------------
	
	private SpriteManager m_spriteManagerRef;
	
	//--------------------------------------------------------------
	// Repeater
	//--------------------------------------------------------------
	
	private RepeaterInfo[] m_repeatersInfo;
	
	//--------------------------------------------------------------
	// Sprite Creator
	//--------------------------------------------------------------
	
	private PackedSprite m_spToPlayAnim;
	/// <summary>
	/// Frame that showSpriteFrame will play on m_spToPlayAnim once its deferred Invoke fires.
	/// </summary>
	private int m_frameToShow;
	
	/// <summary>
	/// Separate pending pair for the stand-alone path, so createSprite and createSpriteStandAlone
	/// do not overwrite each other's pending frame.
	/// </summary>
	private PackedSprite m_spToPlayAnimSO;
	private int m_frameToShowSO;
	
	//--------------------------------------------------------------
	// Card anim delegtes
	//--------------------------------------------------------------

	private Queue<SimpleDelegate> m_qComplDels = new Queue<SimpleDelegate>(10);
	/// <summary>
	/// Draw layers waiting for setCurCardDrawLayer, one entry per instMoveCard; m_qComplDels above
	/// works the same way for move callbacks popped by callCardMoved.
	/// </summary>
	private Queue<CardInfo> m_qCardsLayers = new Queue<CardInfo>(10);
	/// <summary>
	/// Faces waiting for flipCard, one entry per started flip.
	/// </summary>
	private Queue<CardInfo> m_qCardsFaces = new Queue<CardInfo>(10);

	//--------------------------------------------------------------
	// Singleton stuff
	//--------------------------------------------------------------

	static Utils()
	{
		// A static constructor runs once before any static member is first used, so the singleton
		// exists on the first call; DontDestroyOnLoad keeps it, with its queues and pending
		// Invokes, across scene loads.
		GameObject goSingleton 	= new GameObject("UtilsSingleton");
		DontDestroyOnLoad(goSingleton);
		ms_instance 			= goSingleton.AddComponent<Utils>();	

		instance.instInit();
	}
	
	private static Utils instance
	{
		get	{ return ms_instance; }
	}

	//--------------------------------------------------------------
	// Public Interface
	//--------------------------------------------------------------
	
	public static void setSPManagerRef(SpriteManager _spRef)
	{
		instance.instSetSPManagerRef(_spRef);
	}

	public static void dropPending()
	{
		instance.instDropPending();
	}

	public static int getNewCardFrame(Card _card, bool _wasFaceUp, bool _isFaceUp)
	{
		return instance.instGetNewCardFrame(_card, _wasFaceUp, _isFaceUp);
	}
	
	//--------------------------------------------------------------
	// Public - Simple Things
	//--------------------------------------------------------------
	
	public static void moveToCurrentPos(GameObject _go, Vector3 _fromPos, Vector3 _fromRot, float _duration)
	{
		instance.instMoveToCurrentPos(_go, _fromPos, _fromRot, _duration);
	}

	public static void moveCard(GameObject _goCard, Vector3 _toPos, Vector3 _toRot, int _newDrawLayer)
	{
		// -2 as the frame means no flip: the card only moves, turns and changes draw layer.
		instance.instMoveCard(_goCard, _toPos, _toRot, _newDrawLayer, -2, null);
	}
	public static void moveCard(GameObject _goCard, Vector3 _toPos, Vector3 _toRot, int _newDrawLayer, int _newAnimFrame)
	{
		instance.instMoveCard(_goCard, _toPos, _toRot, _newDrawLayer, _newAnimFrame, null);
	}
	public static void moveCard(GameObject _goCard, Vector3 _toPos, Vector3 _toRot, int _newDrawLayer, int _newAnimFrame, SimpleDelegate _onComplete)
	{
		instance.instMoveCard(_goCard, _toPos, _toRot, _newDrawLayer, _newAnimFrame, _onComplete);
	}

	public static void flipCardAnim(GameObject _goCard, int _newFrame)
	{
		// Flip starts at once and lasts 0.2 of the move duration each way: it shrinks from 0 to
		// 0.2 of it and grows back from 0.2 to 0.4.
		instance.instFlipCardAnim(_goCard, _newFrame, 0.0f, 0.2f);
	}

	public static void fadeOutCard(GameObject _goCard)
	{
		instance.instFadeOutCard(_goCard, Constants.CARD_FADED_ALPHA, Constants.CARD_FADED_SCALE);
	}
	public static void fadeOutCard(GameObject _goCard, float _targetAlpha, float _targetScale)
	{
		instance.instFadeOutCard(_goCard, _targetAlpha, _targetScale);
	}

	public static void fadeCardBackIn(GameObject _goCard)
	{
		instance.instFadeCardBackIn(_goCard);
	}

	public static void dissolveOut(GameObject _go)
	{
		instance.instDissolveOut(_go, (SimpleDelegate)null);
	}
	public static void dissolveOut(GameObject _go, SimpleDelegate _onComplete)
	{
		instance.instDissolveOut(_go, _onComplete);
	}

	public static void dissolveIn(GameObject _go)
	{
		instance.instDissolveIn(_go, null);
	}

	public static void dissolveOut(SpriteText _spt)
	{
		instance.instDissolveOut(_spt);
	}

	//--------------------------------------------------------------
	// Public - Complex things - Moveing
	//--------------------------------------------------------------
	
	public static void moveBus(TheBus _busRef, int _newStop, SimpleDelegate _onComplete)
	{
		instance.instMoveBus(_busRef, _newStop, _onComplete);
	}

	public static void showInfo(GameObject _goInfo)
	{
		instance.instShowInfo(_goInfo);
	}

	//--------------------------------------------------------------
	// Public - Complex things - Utils
	//--------------------------------------------------------------

	public static void repeatAction(int _callerId, RepeatingDelegate _cbRepeat,
									SimpleDelegate _cbDone, int _times, float _frequency)
	{
		// Delay 0 starts the repeat at once.
		instance.instRepeatAction(_callerId, _cbRepeat, _cbDone, _times, _frequency, 0.0f);
	}
	public static void repeatAction(int _callerId, RepeatingDelegate _cbRepeat,
									SimpleDelegate _cbDone, int _times, float _frequency, float _delay)
	{
		instance.instRepeatAction(_callerId, _cbRepeat, _cbDone, _times, _frequency, _delay);
	}

	//--------------------------------------------------------------
	// Pubic - Complex things - Sprite Creator
	//--------------------------------------------------------------
	
	public static PackedSprite createSprite(GameObject _prefab, Vector3 _pos, Quaternion _rot)
	{
		// -1 is below the >= 0 test, so the sprite keeps the frame it was created with.
		return instance.instCreateSprite(_prefab, _pos, _rot, -1);
	}
	public static PackedSprite createSprite(GameObject _prefab, Vector3 _pos, Quaternion _rot, int _frame)
	{
		return instance.instCreateSprite(_prefab, _pos, _rot, _frame);
	}
	
	public static PackedSprite createSpriteStandAlone(GameObject _prefab, Vector3 _pos, Quaternion _rot)
	{
		return instance.instCreateSpriteStandAlone(_prefab, _pos, _rot, -1);
	}
	public static PackedSprite createSpriteStandAlone(GameObject _prefab, Vector3 _pos, Quaternion _rot, int _frame)
	{
		return instance.instCreateSpriteStandAlone(_prefab, _pos, _rot, _frame);
	}

	//--------------------------------------------------------------
	// Private interface - this is where the fun happens
	//--------------------------------------------------------------
	
	private void instInit()
	{
		instInitRepeaters();
	}
	private void instSetSPManagerRef(SpriteManager _spRef)
	{
		m_spriteManagerRef = _spRef;
	}
	private void instDropPending()
	{
		// Utils outlives a level, but the moves of a table that was left never end, since their
		// cards go with it: their callbacks, faces, layers, Invokes and repeaters are dropped so
		// the next table's moves do not take them.
		CancelInvoke();
		m_qComplDels.Clear();
		m_qCardsLayers.Clear();
		m_qCardsFaces.Clear();
		instInitRepeaters();
	}
	
	//--------------------------------------------------------------
	// Move simple things
	//--------------------------------------------------------------
	
	private void instMoveToCurrentPos(GameObject _go, Vector3 _fromPos, Vector3 _fromRot, float _duration)
	{
		// The object's present local pose is the target, so the caller places it at its final pose
		// first and passes where it came from.
		Vector3 toPos		= _go.transform.localPosition;
		Vector3 toRot		= _go.transform.localRotation.eulerAngles;

		AnimatePosition.Do(_go, EZAnimation.ANIM_MODE.FromTo, _fromPos, toPos,
						   Constants.CARD_INTERP, _duration, 0, null, null);
		AnimateRotation.Do(_go, EZAnimation.ANIM_MODE.FromTo, _fromRot, toRot,
						   Constants.CARD_INTERP, _duration, 0, null, null);
	}	

	public int instGetNewCardFrame(Card _card, bool _wasFaceUp, bool _isFaceUp)
	{
		// Returns -2 when the face side is unchanged, the card's id when it turns face up, and -1
		// when it turns face down; e.g. wasFaceUp false and isFaceUp true gives _card.cardId.
		int newFace = -2;
		
		if(_wasFaceUp != _isFaceUp)
		{
			if(_isFaceUp)
				newFace		= _card.cardId;
			else
				newFace		= -1;
		}
		return newFace;
	}
	
	//--------------------------------------------------------------
	// Move card
	//--------------------------------------------------------------
	
	private void instMoveCard(GameObject _goCard, Vector3 _toPos, Vector3 _toRot, int _newDrawLayer, int _newAnimFrame, SimpleDelegate _onComplete)
	{
		Sounds.playSoundForCardMove();
	
		// With no callback, cbOnDone stays null and nothing is queued, so every completion that
		// reaches callCardMoved has exactly one queued callback to pop.
		EZAnimation.CompletionDelegate cbOnDone = null;
		if(_onComplete != null)
		{
			m_qComplDels.Enqueue(_onComplete);
			cbOnDone  = this.callCardMoved;
		}	
	
		// A card shrunk by fadeOutCard is restored to full size and opacity before it moves.
		if(_goCard.transform.localScale.x < 1.0f)
		{
			_goCard.transform.localScale	= new Vector3(1.0f, 1.0f, 1.0f);
			_goCard.GetComponent<SpriteRoot>().SetColor(new Color(1, 1, 1, 1));
		}

		// Only the position animation carries the completion. All moves share one duration and
		// start without delay, so they end in the order they began, and the head of m_qComplDels
		// belongs to the move that just ended.
		AnimatePosition.Do(	_goCard,						EZAnimation.ANIM_MODE.To,
							_toPos,
							Constants.CARD_INTERP,
							Constants.CARD_ANIM_DURATION,	0,
							null,							cbOnDone);
		AnimateRotation.Do(	_goCard,						EZAnimation.ANIM_MODE.To,
							_toRot,
							Constants.CARD_INTERP,
							Constants.CARD_ANIM_DURATION,	0,
							null,							null);
		
		// Deal with card layer
		if(_newAnimFrame > -2)
			instFlipCardAnim(_goCard, _newAnimFrame, 0.4f, 0.2f);
		// With a frame, the flip runs from 0.4 to 0.8 of the move. The layer changes at half the
		// move, while the card is shrinking. Invokes with equal delay fire in the order they were
		// made, so each setCurCardDrawLayer pops its own move's layer.
		m_qCardsLayers.Enqueue(new CardInfo(_goCard, _newDrawLayer));
		Invoke("setCurCardDrawLayer", 0.5f * Constants.CARD_ANIM_DURATION);
	}

	//--------------------------------------------------------------
	// Flip Card
	//--------------------------------------------------------------
	
	private void instFlipCardAnim(GameObject _goCard, int _newAnimFrame,
								  float _relFlipStart, float _relFlipDur)
	{
		// Start and length are fractions of the card move duration; e.g. 0.4 and 0.2 give a shrink
		// from 0.4 to 0.6 of it and a regrowth from 0.6 to 0.8.
		float flipDelay	= _relFlipStart * Constants.CARD_ANIM_DURATION;
		float flipDur	= _relFlipDur * Constants.CARD_ANIM_DURATION;

		// Squashes x to zero so the card is edge-on; its completion, flipCard, swaps the face
		// while nothing is visible.
		AnimateScale.Do(_goCard, EZAnimation.ANIM_MODE.FromTo,
						new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0.0f, 1.0f, 1.0f),
						EZAnimation.linear,
						flipDur, flipDelay, null, this.flipCard);

		// Queued right after the shrink is started, before that shrink can complete, so flipCard
		// finds the entry.
		m_qCardsFaces.Enqueue(new CardInfo(_goCard, _newAnimFrame));

		// Both scale animations are started now, so the regrowth waits with a delay of flipDelay +
		// flipDur, the moment the shrink ends.
		AnimateScale.Do(_goCard, EZAnimation.ANIM_MODE.FromTo,
						new Vector3(0.0f, 1.0f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f),
						EZAnimation.linear,
						flipDur, flipDelay + flipDur, null, null);
	}
	
	//--------------------------------------------------------------
	// Fade card
	//--------------------------------------------------------------
	
	private void instFadeOutCard(GameObject _goCard, float _targetAlpha, float _targetScale)
	{
		// A fixed 0.2 seconds, not tied to the card move duration.
		float fadeDur	= 0.2f;
		
		this.fadeASprite(_goCard.GetComponent<SpriteRoot>(), _targetAlpha, fadeDur);
		
		AnimateScale.Do(_goCard, EZAnimation.ANIM_MODE.To,
						new Vector3(_targetScale, _targetScale, 1.0f), EZAnimation.linear,
						fadeDur, 0, null, null);
	}
	
	private void instFadeCardBackIn(GameObject _goCard)
	{
		float fadeDur	= 0.2f;

		this.fadeASprite(_goCard.GetComponent<SpriteRoot>(), 1.0f, fadeDur);

		AnimateScale.Do(_goCard, EZAnimation.ANIM_MODE.To,
						new Vector3(1.0f, 1.0f, 1.0f), EZAnimation.linear,
						fadeDur, 0, null, null);
	}

	//--------------------------------------------------------------
	// Dissolve
	//--------------------------------------------------------------
	
	private void instDissolveOut(GameObject _go, SimpleDelegate _onComplete)
	{
		// Fades to transparent while growing to DISSOLVE_MAX_SCALE over the same time; the
		// callback rides on the scale animation only.
		this.fadeASprite(_go.GetComponent<SpriteRoot>(), 0.0f, Constants.INFO_ANIM_DURATION);
		AnimateScale.Do(_go, EZAnimation.ANIM_MODE.To,
						new Vector3(Constants.DISSOLVE_MAX_SCALE,
									Constants.DISSOLVE_MAX_SCALE, 1), EZAnimation.linear,
						Constants.INFO_ANIM_DURATION, 0, null,
						this.createCompletionDelegate(_onComplete));
	}

	/// <summary>
	/// Text only fades, with no scaling and no callback.
	/// </summary>
	private void instDissolveOut(SpriteText _spt)
	{
		FadeText.Do(_spt, EZAnimation.ANIM_MODE.To,
					new Color(1,1,1,0), 
					EZAnimation.linear,
					Constants.DISSOLVE_ANIM_DURATION, 0,
					null, null
		);
	}
	
	private void instDissolveIn(GameObject _go, SimpleDelegate _onComplete)
	{
		SpriteRoot sr = _go.GetComponent<SpriteRoot>();		
		// Sets the dissolved state directly, transparent and at DISSOLVE_MAX_SCALE, so the
		// animations below run backward from instDissolveOut's end state.
		sr.SetColor(new Color(1, 1, 1, 0));
		_go.transform.localScale = new Vector3(Constants.DISSOLVE_MAX_SCALE,
										  	   Constants.DISSOLVE_MAX_SCALE, 1);
		
		this.fadeASprite(sr, 1.0f, Constants.INFO_ANIM_DURATION);
		AnimateScale.Do(_go, EZAnimation.ANIM_MODE.To,
						new Vector3(1.0f, 1.0f, 1.0f), EZAnimation.linear,
						Constants.INFO_ANIM_DURATION, 0, null,
						this.createCompletionDelegate(_onComplete));
	}

	//--------------------------------------------------------------
	// Complex Moving things
	//--------------------------------------------------------------
	
	private void instMoveBus(TheBus _busRef, int _newStop, SimpleDelegate _onComplete)
	{
		// The bus moves itself; Utils only passes the stop and callback through.
		_busRef.moveToStop(_newStop, _onComplete);
	}
	
	private void instShowInfo(GameObject _goInfo)
	{
		// Pops the info panel from zero size to 0.7 scale.
		AnimateScale.Do(_goInfo, EZAnimation.ANIM_MODE.FromTo,
						new Vector3(0.0f, 0.0f, 1.0f),
						new Vector3(0.7f, 0.7f, 1.0f),
						Constants.INFO_INTERP,
						Constants.INFO_ANIM_DURATION,
						0, null, null);
	}

	//--------------------------------------------------------------
	// Complex Utility things
	//--------------------------------------------------------------

	private void instInitRepeaters()
	{
		// A new array sets every slot to zero counts and null callbacks, which is how dropPending
		// clears repeaters.
		m_repeatersInfo		= new RepeaterInfo[Constants.REPEATER_IDS_NUM];
	}

	private void instRepeatAction(int _callerId, RepeatingDelegate _cbRepeat,
								  SimpleDelegate _cbDone, int _times, float _frequency,
								  float _delay)
	{
		// The id picks both the array slot and, by name, the instMyRepeat method; only ids 0, 1
		// and 2 have such methods here. A new call on a busy id replaces its state.
		m_repeatersInfo[_callerId]	= new RepeaterInfo(0, _times, _cbRepeat, _cbDone);
		InvokeRepeating("instMyRepeat" + _callerId.ToString(), _delay, _frequency);
	}

	//--------------------------------------------------------------
	// Complex Sprite Creator things
	//--------------------------------------------------------------
	
	private PackedSprite instCreateSprite(GameObject _prefab, Vector3 _pos, Quaternion _rot, int _frame)
	{
		// Sprites come from the SpriteManager set by setSPManagerRef, cast to PackedSprite.
		PackedSprite retSP = (PackedSprite)m_spriteManagerRef.CreateSprite(_prefab, _pos, _rot);
		if(_frame >= 0)
		{
			m_spToPlayAnim = retSP;
			m_frameToShow = _frame;
			// The frame is played in a deferred call rather than now, through the one pending pair
			// above.
			Invoke("showSpriteFrame", 0.001f);
		}
		
		return retSP;
	}
	
	private PackedSprite instCreateSpriteStandAlone(GameObject _prefab, Vector3 _pos, Quaternion _rot, int _frame)
	{
		// The stand-alone path clones the prefab itself and takes its PackedSprite, not going
		// through the SpriteManager.
		GameObject go = (GameObject)Instantiate(_prefab, _pos, _rot);
		PackedSprite retSP = go.GetComponent<PackedSprite>();

		if(_frame >= 0)
		{
			m_spToPlayAnimSO = retSP;
			m_frameToShowSO = _frame;
			Invoke("showSpriteFrameSO", 0.001f);
		}
		
		return retSP;
	}

	//--------------------------------------------------------------
	// Completion delegates (with da parametr and all)
	//--------------------------------------------------------------
	
	private void callCardMoved(EZAnimation anim)
	{
		// Pops the oldest callback, matching the order rule in instMoveCard.
		m_qComplDels.Dequeue().Invoke();
	}

	//--------------------------------------------------------------
	// Card Anim things - DrawLayer and Flip
	//--------------------------------------------------------------

	private void setCurCardDrawLayer()
	{
		// Each Invoke from instMoveCard pops one layer, in the order the moves began.
		CardInfo ci = m_qCardsLayers.Dequeue();
		ci.card.GetComponent<PackedSprite>().SetDrawLayer(ci.layer);
	}
	
	private void flipCard(EZAnimation anim)
	{
	    // Faces are queued in the order flips were started, but a flip with a shorter delay can
	    // finish first, so the queue is turned until the face of the card just shrunk is at hand.
	    CardInfo ci = m_qCardsFaces.Dequeue();
		for (int i=m_qCardsFaces.Count ; i>0 && ci.card!=anim.GetSubject() ; --i)
		{
			m_qCardsFaces.Enqueue(ci);
			ci = m_qCardsFaces.Dequeue();
		}
		
		// A negative id, -1 from getNewCardFrame, shows the static back; any other value plays
		// animation 0 at that frame.
		if(ci.cardId < 0)
			ci.card.GetComponent<PackedSprite>().RevertToStatic();
		else
			ci.card.GetComponent<PackedSprite>().PlayAnim(0, ci.cardId);
	}

	//--------------------------------------------------------------
	// Repeater function for the complex things
	//--------------------------------------------------------------
	
	private void instMyRepeat0()
	{
		// Invoke and InvokeRepeating call methods by name without arguments, so each id needs its
		// own wrapper.
		instMyRepeat(0);
	}
	private void instMyRepeat1()
	{
		instMyRepeat(1);
	}
	private void instMyRepeat2()
	{
		instMyRepeat(2);
	}
	private void instMyRepeat(int _callerId)
	{
		// RepeaterInfo is a struct, so ri is a copy.
		RepeaterInfo ri = m_repeatersInfo[_callerId];
		
		// With _times 3, ticks call cbOnRepeat with 0, 1 and 2, and the fourth tick cancels the
		// repeat and calls cbOnDone.
		if(ri.curIter == ri.numIter)
		{
			CancelInvoke("instMyRepeat" + _callerId.ToString());
			if(ri.cbOnDone != null)
				ri.cbOnDone();
		}
		else
		{
			ri.cbOnRepeat(ri.curIter);
			
			// Written through the array because incrementing the copy ri would be lost.
			m_repeatersInfo[_callerId].curIter++;
		}
	}

	//--------------------------------------------------------------
	// Complex sprite creator thigns
	//--------------------------------------------------------------
	
	private void showSpriteFrame()
	{
		m_spToPlayAnim.PlayAnim(0, m_frameToShow);
	}
	private void showSpriteFrameSO()
	{
		m_spToPlayAnimSO.PlayAnim(0, m_frameToShowSO);
	}

	//--------------------------------------------------------------
	// Completion Delegates (with parameter)
	//--------------------------------------------------------------

	private EZAnimation.CompletionDelegate createCompletionDelegate(SimpleDelegate _cb)
	{
		// Adapts a parameterless callback to EZAnimation's completion signature, ignores the
		// animation argument and does nothing when _cb is null.
		EZAnimation.CompletionDelegate retVal = delegate(EZAnimation anim)
		{
			if(_cb != null)
				_cb();
		};
		
		return retVal;
	}

	//--------------------------------------------------------------
	// Simple sprite fader
	//--------------------------------------------------------------
	
	private void fadeASprite(SpriteRoot _sp, float _targetAlpha, float _duration)
	{
		// Keeps the color white and changes only alpha, from the sprite's present color to
		// _targetAlpha.
		FadeSprite.Do(_sp, EZAnimation.ANIM_MODE.To,
					  new Color(1,1,1,_targetAlpha), EZAnimation.linear,
					  _duration, 0, null, null);	
	}
}
