/*
 * Animates one scene object through SsSprite, taking clips from s2m.a by ObjId and object level.
 * Level changes and making animations turn the object on or off. Diary events stack on childCnt:
 * AddChild plays a start clip, then a one-shot action, and CallBackStop returns to the looping
 * clip for count 0 and reports EventLaxFinish. Forced events play a clip from LoadForceEvent and
 * report ForceEventEndNotice when done.
 */
using UnityEngine;

public class EventObj : MonoBehaviour {

	public enum STATE
	{
		NEUTRAL = 0,
		EVENT_LAX,
		EVENT_FORCE,
	};
	
	public SsSprite _eventObj = null;
	public S2Manager s2m = null;
	public int ObjId;
	public STATE state;
	public int childCnt = 0;
	public int myId = 0;

	//
	// Animationの変更
	//
	public void ChangeLevel()
	{
		if( s2m.a.GetAnimObjLevel( ObjId ) != null )
		{
			DoActive();
		} else {
			DoInactive();
		}
	}

	//
	// 生成アニメーションの開始
	//
	public void MakingObject()
	{
		SsAnimation anm = s2m.a.GetAnimObjMake( ObjId );
		if( anm != null )
		{
			// MakingEnd undoes this +2 z shift only after checking OBJLV again. If the level
			// changes while the making clip plays, the offset stays.
			if( s2m.d.OBJLV == 2 || s2m.d.OBJLV == 3 )
			{
				// Mailbox, Pichanko があるレベルではzをずらす
				transform.position = new Vector3( transform.position.x, transform.position.y, transform.position.z + 2.0f );
			}
			gameObject.SetActive( true );
			_eventObj.Animation = anm;
			_eventObj.AnimFrame = 0;
			_eventObj.StartFrame = 0;
			_eventObj.PlayCount = 1;
			_eventObj.AnimationFinished = MakingEnd;
			_eventObj.Play();
		}
	}

	//
	// Makingコールバック
	//
	public void MakingEnd(SsSprite sp)
	{
		s2m.MakingEndNotice();
		if( s2m.d.OBJLV == 2 || s2m.d.OBJLV == 3 )
		{
			// Mailbox, Pichanko があるレベルではzをずらす
			transform.position = new Vector3( transform.position.x, transform.position.y, transform.position.z - 2.0f );
		}
	}

	//
	// 存在の開始
	//
	public void DoActive()
	{
		gameObject.SetActive( true );
		_eventObj.Animation = s2m.a.GetAnimObjLevel( ObjId );
		_eventObj.AnimFrame = 0;
		_eventObj.StartFrame = 0;
		_eventObj.PlayCount = 0;
		_eventObj.AnimationFinished = null;
		// The sofa and the swing animate only at certain levels: the sofa plays only at OBJLV 18,
		// the swing is paused only at 17.
		if( ObjId == (int)S2Animations.OBJID.SOFA )
		{
			if( s2m.d.OBJLV == 18 ) {
				_eventObj.Play();
			} else {
				_eventObj.Pause();
			}
		} else if( ObjId == (int)S2Animations.OBJID.SWING ){
			if( s2m.d.OBJLV == 17 ) {
				_eventObj.Pause();
			} else {
				_eventObj.Play();
			}
		} else {
			_eventObj.Play();
		}

	}

	//
	// 存在の停止
	//
	public void DoInactive()
	{
		gameObject.SetActive( false );
		_eventObj.AnimFrame = 0;
		_eventObj.StartFrame = 0;
		_eventObj.PlayCount = 0;
		_eventObj.AnimationFinished = null;
		_eventObj.Pause();
	}

	/**
	 * 日記からのEvent
	 */
	public void AddChild( int id )
	{
		// Each call overwrites myId, so CallBackStop reports the id from the latest AddChild.
		myId = id;
		if( childCnt == 0 ){
			state = STATE.EVENT_LAX;
		}
		childCnt++;
		// Example: two AddChild calls give childCnt 2 and the start clip for 2. When that ends,
		// CallBackAction plays the action clip for 2 once, and then CallBackStop resets the count
		// to 0.
		_eventObj.Animation = s2m.a.GetAnimActionStart( ObjId, childCnt );
		_eventObj.AnimFrame = 0;
		_eventObj.StartFrame = 0;
		_eventObj.PlayCount = 1;
		_eventObj.AnimationFinished = CallBackAction;
		_eventObj.Play();
	}

	/**
	 * 日記のイベントリリース
	 */
	public void ReleaseChild()
	{
		// Example: from 2, this leaves 1 and plays the one-shot action that ends in CallBackStop.
		// From 1 it reaches 0 and switches straight to the looping clip without reporting
		// EventLaxFinish.
		childCnt--;
		if( childCnt == 0 ){
			// Loop 版
			_eventObj.Animation = s2m.a.GetAnimAction( ObjId, childCnt );
			_eventObj.AnimFrame = 0;
			_eventObj.StartFrame = 0;
			_eventObj.PlayCount = 0;
			_eventObj.AnimationFinished = null;
		} else {
			// One Shot 版
			_eventObj.Animation = s2m.a.GetAnimAction( ObjId, childCnt );
			_eventObj.AnimFrame = 0;
			_eventObj.StartFrame = 0;
			_eventObj.PlayCount = 1;
			_eventObj.AnimationFinished = CallBackStop;
		}
		_eventObj.Play();
	}
	
	public void CallBackAction(SsSprite sp)
	{
		// One Shot 版
		_eventObj.Animation = s2m.a.GetAnimAction( ObjId, childCnt );
		_eventObj.AnimFrame = 0;
		_eventObj.StartFrame = 0;
		_eventObj.PlayCount = 1;
		_eventObj.AnimationFinished = CallBackStop;
		_eventObj.Play();
	}
	
	//
	// 実際に眠っているアニメーションの停止
	//
	public void CallBackStop(SsSprite sp)
	{
		//
		// Ananimationを通常に戻すようにMangerにコールバック
		//
		childCnt = 0;
		s2m.EventLaxFinish(myId);
		_eventObj.Animation = s2m.a.GetAnimAction( ObjId, childCnt );
		_eventObj.AnimFrame = 0;
		_eventObj.StartFrame = 0;
		_eventObj.PlayCount = 0;
		_eventObj.AnimationFinished = null;
	}

	//
	// アニメーションの強制停止（日記からのリリース時に、eventを停止されなければいけないとき）
	//
	public void StopLaxEvent()
	{
		// Passing _eventObj only fills the callback signature. This runs the same reset and
		// EventLaxFinish report as a finished clip.
		CallBackStop(_eventObj);
	}
	
	/**
	 * 日記の強制Event
	 */
	public void StartForceEvent(int id)
	{
		// childCnt is left alone here; CallBackForceEvent clears it to 0 when the forced clip
		// ends.
		_eventObj.Animation = s2m.a.LoadForceEvent( id );
		_eventObj.AnimFrame = 0;
		_eventObj.StartFrame = 0;
		_eventObj.PlayCount = 1;
		_eventObj.AnimationFinished = CallBackForceEvent;
		_eventObj.Play();
	}
	
	/**
	 * 強制イベントのコールバック
	 */
	public void CallBackForceEvent(SsSprite sp)
	{
		childCnt = 0;
		_eventObj.Animation = s2m.a.GetAnimAction( ObjId, childCnt );
		_eventObj.AnimFrame = 0;
		_eventObj.StartFrame = 0;
		_eventObj.PlayCount = 0;
		_eventObj.AnimationFinished = null;
		s2m.ForceEventEndNotice();
	}
}
