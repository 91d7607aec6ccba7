/*
 * Counts down from timeMax, showing the remaining fraction on a UI Slider, and separately steps
 * through afro animation frames. startTime restarts the CountDown coroutine by name. Each frame,
 * CountDown subtracts Time.deltaTime unless it is stopped or GlobalValues.isBgStop is set, sets
 * GlobalValues.isGhost once below GHOST_TIME, and calls timeOutFunc at zero. changeAfroAnime shows
 * one index every 0.15 seconds by restarting animeCountDown after each step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class TimeSlider : MyMonoBehaviour {

	public GameObject timeSlider;
	private float nowTime;
	// 영웅 체력 최대값
	protected float timeMax;
	public bool isFromGold = false;
	private bool isStop = false;
	protected int animeTime;
	protected int[] indexArr;
	protected bool isDis;

	public virtual void startCount(){
		nowTime = timeMax;
		startTime();	
	}

	public virtual void transTime(float time){
		// Example: 3 seconds left of a timeMax of 10 sets the slider to 0.3.
		timeSlider.GetComponent<Slider>().normalizedValue = time/timeMax;
	}

	public virtual void setSliderValue(float value){
		timeSlider.GetComponent<Slider>().normalizedValue = value;
	}
	

	// 체력 깎기
	public virtual void stopTime()
	{
		// 여기서 종료
		isStop=true;
	}

	
	// 체력 깎기
	public virtual void startTime()
	{
		// 이미 카운트 되는 상태이면 일단 스톱하고 카운트 시작
		StopCoroutine("CountDown");

		nowTime = timeMax;
		isStop = false;
		StartCoroutine("CountDown");
	}

	
	// 체력 종료 카운터 
	public virtual IEnumerator CountDown ()
    {
		while ( true ) {
			if(!isStop && !GlobalValues.isBgStop) {
			float deltaT = Time.deltaTime;
			nowTime -= deltaT;
					
			} 
			if(nowTime >= GlobalValues.GHOST_TIME){

			}
			else {
				// This coroutine only sets isGhost; it never clears it.
				GlobalValues.isGhost = true;

			}

			if(nowTime >= 0){

			}
			else {
				// Clamping keeps the slider at 0 rather than negative on the final frame, just
				// before time-out fires.
				nowTime = 0;
			}

			if(nowTime >= 0){
				transTime(nowTime);
			}
			if(nowTime <= 0)
			{
				timeOutFunc();
				break;
			}


		   yield return null;
		}		
	}

	public virtual void timeOutFunc(){
		
	}
	
	public virtual void changeAfroAnime(int[] intArr){
		indexArr = intArr;
		StopCoroutine("animeCountDown");
		StartCoroutine("animeCountDown", 0.15f);
	}

	
	// 애니메이션 프레임 카운터 
	public virtual IEnumerator animeCountDown (float seconds)
    {
		float remainTime = seconds;
		while ( true ) {
			float deltaT = Time.deltaTime;
			remainTime -= deltaT;

			if(remainTime <= 0)
			{
				if(animeTime < indexArr.Length){
					// 다음 프레임으로 바꾸고 다시 카운트 시작
					GlobalFuncs.SwitchMCAfro(indexArr[animeTime]);
					// animeTime persists across restarts, so the fresh coroutine shows the next
					// index after another full delay.
					animeTime = animeTime + 1;
					StopCoroutine("animeCountDown");
					StartCoroutine("animeCountDown", seconds);
				}
				else {
					// After the last index the counter resets; only a sequence ending in 0 clears
					// the afro flags, hides both sliders and switches back to afro 0.
					animeTime = 0;
					// 마지막 프레임이 0이면 원래 상태로 되돌린다.
					if(indexArr[indexArr.Length - 1] == 0){
						GlobalValues.isDisAfro = false;
						isDis = false;
						if(GlobalValues.isNoDie){
							GlobalValues.afroTimeCountShow = 0;
							GlobalValues.noDieTimeSliderObj.GetComponent<NoDieTimeSlider>().setSliderValue(0f);
						}
						if(GlobalValues.isGoldAfro) GlobalValues.isGoldAfro = false;
						GlobalValues.noDieTimeSliderObj.SetActive(false);
						GlobalValues.GoldAfroTimeSliderObj.SetActive(false);
						GlobalFuncs.SwitchMCAfro(0);
					}
				}
				break;
			}

			yield return null;
		}		
	}
}
