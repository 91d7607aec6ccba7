using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sorts Hashtable rows in place by one key, then copies that key's value into
/// "text_sub_displayText" for display, except for the two attribute keys.
/// </summary>
[System.Serializable]
////////////////////////////////////////
// 리스트의 sort 
	public class MyDatasSort
	{
		// 정렬(key, 오른차순 여부(true:오른차순,false:내림차순))
		public virtual void sort(List<System.Collections.Hashtable> list, string sort_key, bool is_increase)
		{
			// 원하는 정렬 우선순위와 정렬 기준(오름/내림)을 지정해준다.
			CustomSort c = new CustomSort(sort_key, is_increase);

			// 리스트를 정렬한다.
			list.Sort(c.Compare);

			// 공통적으로 쓰일 데이터를 리스트에 넣어둔다.
			if(sort_key != "data_monsterAttribute" && sort_key != "data_characterAttribute"){
				// 키값 없이 표시
				for(int i=0; i<list.Count; i++)
				{
					// Concatenating with an empty string turns any value, including null, into
					// text, so a row missing the key shows blank instead of throwing.
					list[i]["text_sub_displayText"] = list[i][sort_key] + string.Empty;

				}
			}			
				
		}

		// 속성 정렬(key, 속성Number)
		public virtual void attrSort(List<System.Collections.Hashtable> list, string sort_key, int attr_index)
		{
			// Sorts ascending by attribute number first, so that rotating at the first match below
			// puts the chosen attribute and all higher numbers on top.
			sort(list, sort_key, true);

			// Zero skips the rotation; the list stays in plain ascending order.
			if(attr_index != 0){
			/////////////////////////////////////
			// 형태 때문에 2단계로 정렬해준다! 1. 속성별 정렬 2. ("비속성",'순수')몬스터는 제일 아래로	
				
			// 중복 방지
			int j, cnt_all, k_index;

				// Every row must hold a value for sort_key that int.Parse accepts, or this throws.
				// If no row matches, k_index stays 0 and the rotation changes nothing.
				for(j=0, cnt_all = list.Count, k_index = 0; j<cnt_all; j++)
				{
					// 몬스터속성이 선택속성이면
					if( int.Parse(list[j][sort_key] + string.Empty) == attr_index){
						k_index = j;
						break;
					}
				} // 2. 세부정렬
			
				// Example: ten rows with the first match at index 4 give rows 4 to 9 followed by
				// rows 0 to 3.
				List<System.Collections.Hashtable> tempAttrList1 = list.GetRange(k_index, cnt_all - k_index);
				List<System.Collections.Hashtable> tempAttrList2 = list.GetRange(0, k_index);

				// The two ranges are copies, so the list can be cleared and refilled from them.
				list.Clear();
				list.AddRange(tempAttrList1);
				list.AddRange(tempAttrList2);

				tempAttrList1.Clear();
				tempAttrList2.Clear();
			}
		}
	}
