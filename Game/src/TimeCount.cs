using UnityEngine;
using System.Collections;

[System.Serializable]
public class TimeCount : MyMonoBehaviour {

	// 유닛 체력 깎기
	public virtual void startTimeCount(float seconds)
	{
		// 이미 카운트 되는 상태이면 일단 스톱하고 카운트 시작
		StopCoroutine("CountDown");
		// The string form is used so StopCoroutine by name can cancel a running countdown.
		StartCoroutine("CountDown", seconds);
	}

	// 체력 종료 카운터 
	public virtual IEnumerator CountDown (float seconds)
    {
		while ( true ) {
			float deltaT = Time.deltaTime;
			seconds -= deltaT;

			// timeUp runs once, on the first frame the remaining time reaches zero or below.
			if( seconds <= 0){
				timeUp();
				break;
			}
			yield return null;
		}		
	}

	// 타임 업 메소드
	protected virtual void timeUp(){
	}
}
