/*
 * Moves the character sideways, bouncing between the two turn points, and blinks its sprites while
 * ghost frames last. The ghost timer counts down only while the background scrolls and resets when
 * it expires or when ghost mode is cleared elsewhere.
 */
using UnityEngine;

[System.Serializable]
public class MCCtrl : MyMonoBehaviour {
	
	private float ghostTimeCount ;
	private float judgeValue;
	private float alphaValue;
	private bool ghostToogle;
	
	public MCCtrl(){
		judgeValue = 1;
		alphaValue = 1;
	}
	
	public override void Awake(){
		ghostTimeCount = GlobalValues.GHOST_TIME;
	}
	
	public override void Update () {
		if(!GlobalValues.isMCStop && !GlobalValues.isGameOver)
			mcMove();

		if(GlobalValues.isGhost){
			
			if(!GlobalValues.isBgStop)
				ghostTimeCount -= Time.deltaTime;

			var tmpTra = GlobalValues.mcBodyTra.GetChild(0);
			var tmpMarshTra = GlobalValues.mcMarshTra.GetChild(0);
			var tmpAfroTra = GlobalValues.mcAfroTra.GetChild(0);
			
			// judgeValue moves between 0.5 and 1, with the sprites shown while it rises and hidden
			// while it falls. With a step of 0.1, that is about five frames hidden and then five
			// shown.
			if(ghostTimeCount > 0){
				if(judgeValue <= 0.5)
					ghostToogle = true;
				else if(judgeValue >= 1)
					ghostToogle = false;
				
				if(ghostToogle){
					judgeValue += GlobalValues.GHOST_SHINE_SPEED;
					alphaValue = 1;
				}
				else{
					judgeValue -= GlobalValues.GHOST_SHINE_SPEED;
					alphaValue = 0;
				}
				
				tmpTra.GetComponent<SpriteRenderer>().color = new Color(1,1,1,alphaValue);
				tmpMarshTra.GetComponent<SpriteRenderer>().color = new Color(1,1,1,alphaValue);
				tmpAfroTra.GetComponent<SpriteRenderer>().color = new Color(1,1,1,alphaValue);
			}
			
			if(ghostTimeCount <= 0){
				judgeValue = 1;
				tmpTra.GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;
				tmpMarshTra.GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;
				tmpAfroTra.GetComponent<SpriteRenderer>().color = GlobalValues.WHITE_COLOR;
				ghostTimeCount = GlobalValues.GHOST_TIME;
				GlobalValues.isGhost = false;
			}
		}
		else
			// A power-up can end the ghost frames early; the next ones get their whole time.
			ghostTimeCount = GlobalValues.GHOST_TIME;
		
	}
	
	public virtual void mcMove(){
		var tmpV = CachedTransform().position;
		// isMCRight is a +1 or -1 multiplier that flips at either turn point, so the character
		// never stays past a bound.
		if(tmpV.x >= GlobalValues.MCTargetXR)
			GlobalValues.isMCRight = -1;
		if(tmpV.x <= GlobalValues.MCTargetXL)
			GlobalValues.isMCRight = 1;

		var targetV = new Vector3(tmpV.x + GlobalValues.MOVE_OFFEST*GlobalValues.isMCRight,tmpV.y,tmpV.z);
		// The speed scales with the frame time, as in the background scroll.
		CachedTransform().position = Vector3.Lerp(tmpV,targetV,Time.deltaTime * GlobalValues.MCMoveSpeed);
	}

}
