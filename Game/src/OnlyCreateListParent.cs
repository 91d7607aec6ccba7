using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Builds a menu by cloning create_unit list_data_count times under list_group_obj, placing each
/// clone in a line or grid and sizing the scroll content to fit.
/// </summary>
[System.Serializable]
public class OnlyCreateListParent : MyMonoBehaviour {
	
	/*
		생성 리스트에 넣을 데이터 갯수
	*/
	public int list_data_count;
	/*
		리스트 안에 생성 오브젝트를 담을 오브젝트(최상위 부모 그룹)
	*/
	public GameObject list_group_obj;
	/*
		적용할 리스트의 원본
	*/
	public GameObject create_unit;
	/*
    	리스트 타입 (가로형,그리드) => Inline , Grid
	*/
	public ListType list_type;
	/*
	    리스트 방향 ( 위,아래,좌,우) => up , down , left , right 
	*/
	public Direct_ENUM list_direct = Direct_ENUM.down;
	/*
       리스트 유닛 간 범위(inline 일때는 리스트 유닛과의 간격,grid일때는 리스트 유닛과 리스트 유닛 에서의 한계)
	*/
	public float delta_dis = 20;
	/*
	   Grid 형일 때 x축 범위
	*/
	public float grid_distance_x = 0f;
	/*
       Grid 형일 때 y축 범위
	*/
	public float grid_distance_y = 0f;
	/*
       Grid 의 경우 -> 몇개의 열로 할지(그리기)(inline의 경우는 상관없으나 초기값 설정시 0으로 지정해줘야함)
	*/
	public int one_row_nums = 0;
	/*
       Grid 의 경우 -> 몇개의 행으로 페이징 할지(그리기) (inline의 경우는 상관없으나 초기값 설정시 0으로 지정해줘야함)
	*/
	public int one_page_rows = 0;
	/*
       페이지 단위 별로 게임 오브젝트 생성
	*/
	private List<GameObject> page_obj_list;
	/*
       시작 지점 위치
	*/
	public Vector2 init_pos= new Vector2(0,0);
	// scrollrect 사용 여부 
	public IsScrollRect is_scroll_rect = IsScrollRect.No;

	public GameObject scroll_rect_obj;
	
	public bool scroll_rect_horizontal;
	public bool scroll_rect_vertical;
	/*
		트루 타입에서 스크롤 뷰 가로 세로 크기 여유값
	*/
	public int delta_scroll_rect_width;
	public int delta_scroll_rect_height;

	/*
		리스트 유닛 거리
		inline -> unit width,height + delta_dis
		그리드 -> grid + (unit width,height)
	*/		
	protected float unit_distance=0;
	/*
		각 리스트 스크립트에서 데이터를 공급받을 리스트 key
	*/
	protected string server_datas_pool_key = string.Empty;
	
	// 리스트 닫힌 창의 가로 크기
	private float list_width=640;
	// 리스트 닫힌 창의 세로 크기
	private float list_height=880;

	
	
	/*
		리스트 유닛 데이터
	*/
	protected List<System.Collections.Hashtable> unit_lists_data = null;
	/*
		리스트 유닛의 갯수
		up , down -> 리스트 닫힌 창의 높이 / 리스트 유닛의 높이  ( inline에만 적용 해당)		
	*/
	private int unit_list_nums;
	/*
		한 화면에 뜨는 리스트 갯수
		up , down -> 리스트 닫힌 창의 높이 / 리스트 유닛의 높이  ( inline에만 적용 해당)		
	*/
	private int unit_list_display_nums=0;
	/*
		list에 넣을 오브젝트 너비
	*/
	private float unit_width;
	/*
		list에 넣을 오브젝트 높이
	*/
	private float unit_height;
	/*
		해당 리스트 위치 첫번째 인덱스 값(보지않는 화면에 있는 인덱스)
	*/
	private int display_unit_first_index=0;
	/*
		해당 리스트 위치 마지막 인덱스 값(보지않는 화면에 있는 인덱스)
	*/
	private int display_unit_last_index=0;

	private List<GameObject> units;

	/*
		페이지 수 저장 용
	*/
	private float mod_quant;


	/*
		리스트 그룹
	*/
	private Vector2 list_group_oPos;

	///////////////////////////////////////////////////
	// 리스트를 그림
	public override void Awake()
	{	
		// 유닛의 가로세로 크기 가져오기
		RectTransform unit_rT = create_unit.GetComponent<RectTransform>();
		// Sizes come from the prefab's RectTransform, so the template must be laid out before this
		// Awake runs.
		unit_width = unit_rT.rect.width;
		unit_height = unit_rT.rect.height;  

		// 리스트에 유닛을 넣기 위한 컬렉션 변수 초기화
		units = new List<GameObject>();

		RectTransform list_group_rT = list_group_obj.GetComponent<RectTransform>();
   		list_width = list_group_rT.rect.width;
		
		list_height = list_group_rT.rect.height;
		
		// Stored here but not read anywhere in this class.
		list_group_oPos = list_group_rT.anchoredPosition;

		// 리스트 형식의 상하에 따른 하나의 리스트가 차지하는 크기와 리스트가 보일 수 있는 갯수 정하기
		if(list_direct == Direct_ENUM.down || list_direct == Direct_ENUM.up){
			unit_distance = unit_height + delta_dis;
			// Example: height 880, init_pos.y -60, unit height 100, gap 20 give floor((880 - (60 -
			// 50)) / 120) = 7 visible rows.
			unit_list_display_nums = Mathf.FloorToInt((list_height - (Mathf.Abs(init_pos.y) - (unit_height/2))) / unit_distance );
			display_unit_last_index = unit_list_display_nums-1;
			// Triple the visible count; these index fields are set here but not read in this
			// class.
			unit_list_nums = unit_list_display_nums * 3;
		}else if(list_direct == Direct_ENUM.left || list_direct == Direct_ENUM.right){
			unit_distance = unit_width + delta_dis;
		}
		// 리스트 생성(page 단위별 게임오브젝트 생성)
		// 한 화면에 보일 갯수를 지정해줄 경우(grid ) => 그리드 형일 경우(리스트가 보일 갯수를 지정해주면 그에 따라 페이징 처리가 되며 page 단위별 오브젝트가 생성된다.)
		if(list_type == ListType.Grid && one_row_nums != 0 && one_page_rows != 0){
			// Page containers exist only when both the column and row counts are set; createUnits
			// indexes this list only in that case.
			page_obj_list = new List<GameObject>();
		}

		// 리스트를 생성한다.
		createUnitList(list_direct,delta_dis,unit_distance,init_pos,list_width,list_height,create_unit,list_group_obj);
	}

	///////////////////////////////////////////////////
	// 리스트를 그림(기준 정보,리스트 원본,시작위치,리스트 창 사이즈,리스트 원본)
	public virtual void createUnitList(Direct_ENUM list_direct,float delta_dis,float unit_distance,Vector2 init_pos,float list_width,float list_height,GameObject create_unit,GameObject list_group_obj)
	{
		// 리스트를 생성한다.

		// 리스트가 다시 생성될 때 amount 를 비교한다. 이전 amount 보다 넘어서면 생성 similar_list_number 리스트 수 비교
		// Units made so far; a paged grid's group holds its page objects, not the units.
		int list_group_child_count = units.Count;
		
		// Zero or negative means enough units already exist.
		int create_unit_count = list_data_count - list_group_child_count;
		// 현재 생성된 유닛 수가 적으면

		// 컨텐츠영역(리스트 유닛이 생기고 코드상에서 활당해줄 값들)
		int contents_obj_width=0,contents_obj_height=0;

		if(create_unit_count > 0){
			// 유닛이 생성될 상대값
			createUnits(list_group_child_count,create_unit_count);

			// 이미 생성된 유닛 수가 서버값보다 많으면
		}else {
			// Extra clones are hidden rather than destroyed so a later call can reuse them.
			for(int i= list_data_count ; i < list_group_child_count ; i++){units[i].SetActive(false);
			}
		}
		// Units hidden by an earlier, shorter call are shown again.
		for(int i=0 ; i < list_data_count ; i++){units[i].SetActive(true);
		}

		// 페이지 구성의 유닛리스트일 경우
		// 한 화면에 보일 갯수를 지정해줄 경우(grid ) => 그리드 형일 경우(리스트가 보일 갯수를 지정해주면 그에 따라 페이징 처리가 되며 page 단위별 오브젝트가 생성된다.)
		if(list_type == ListType.Grid && one_row_nums != 0 && one_page_rows != 0){
			int page_obj_list_count = page_obj_list.Count;
			// 첫번째껀 사용하기때문에 
			if(page_obj_list_count > 1){
				// Page 0 stays visible; every other page starts hidden.
				for(int i=1 ; i < page_obj_list_count ; i++){
					// 페이지 그룹 오브젝트들을 비활성화 시킨다.
					page_obj_list[i].SetActive(false);
				}
			}
		}
		
		// 컨텐츠 영역
		// inline는 가로 세로비가 다를수있기때문에 각각의 형태를 잡아주자.
		if(list_type == ListType.InLine){
			// Inline content height is count units plus count minus one gaps. Example: five units
			// of 100 with gap 20 and init_pos.y -60 give 60 + 500 + 80 = 640, plus the height
			// margin.
			if(list_direct == Direct_ENUM.up || list_direct == Direct_ENUM.down){
				// 컨텐츠 가로크기(리스트 가로크기 + y좌표 + 오차값) 
				contents_obj_width = (int)(unit_width  + Mathf.Abs(init_pos.x) + delta_scroll_rect_width);
				// 컨텐츠 세로
				contents_obj_height = (int)(Mathf.Abs(init_pos.y) + unit_height * list_data_count + delta_dis * ( list_data_count - 1 ) + delta_scroll_rect_height);

			}else if(list_direct == Direct_ENUM.left || list_direct == Direct_ENUM.right){
				// 컨텐츠 가로
				contents_obj_height = (int)(unit_height  + Mathf.Abs(init_pos.y) + delta_scroll_rect_height);
				// 컨텐츠 세로
				contents_obj_width = (int)(Mathf.Abs(init_pos.x) + unit_width * list_data_count + delta_dis * ( list_data_count - 1 ) + delta_scroll_rect_width);

			}
		}else if(list_type == ListType.Grid){	 //그리드(한 행 아이템 이아니라면 각각의 화면 크기에 따라 변동된다.))
			
				// 컨텐츠 가로
				contents_obj_width = (int)(Mathf.Abs(init_pos.x) + (grid_distance_x + unit_width) * one_row_nums + delta_scroll_rect_width);
				// 행의 설정이 0일경우(행 제한이 없을 경우) : 컨텐츠의 높이를 자동 계산해서 넣어준다.
			if(one_page_rows == 0){ 
				//      					  총 유닛*수 		  /  한 줄당 있을 수 있는   유닛개수     	  + 만약에 나머지가 생기면 +							
				// With no column count, a row holds as many units as fit across the list width, as in createUnits.
				int row_unit_count = one_row_nums != 0 ? one_row_nums : Mathf.FloorToInt(getListWidth() / unit_width);
				int total_one_column = list_data_count / row_unit_count;
				// Rounds up so a partly filled last row still gets space: seven units at three per
				// row need three rows.
				if(list_data_count % row_unit_count != 0) total_one_column += 1;
				// 컨텐츠 세로
				contents_obj_height = (int)(Mathf.Abs(init_pos.y) +  (grid_distance_y + unit_height) * total_one_column + delta_scroll_rect_height);
					
			}else{  // 행 제한이 있을경우 
				// 컨텐츠 세로
				contents_obj_height = (int)(Mathf.Abs(init_pos.y) + (grid_distance_y + unit_height) * one_page_rows + delta_scroll_rect_height);
			}
				
		}
			
		// 스크롤 뷰가 있을 경우
		if(scroll_rect_obj)
		{	
			// 스크롤 뷰의 가로세로 정보 추출
			RectTransform contents_obj_rT = list_group_obj.GetComponent<RectTransform>();
			// Content is resized before the comparison so the scroll view matches what was just
			// laid out.
			contents_obj_rT.sizeDelta = new Vector2(contents_obj_width,contents_obj_height);

			// 리스트 창의 가로 세로 정보 추출
			RectTransform scroll_rect_obj_rT = scroll_rect_obj.GetComponent<RectTransform>();
			int scroll_rect_obj_width = (int)scroll_rect_obj_rT.rect.width;
			int scroll_rect_obj_height = (int)scroll_rect_obj_rT.rect.height;

			// 리스트 컨텐츠 창이 리스트 창보다 작거나 같으면 스크롤 뷰를 막는다
			bool is_vertical = scroll_rect_vertical, is_horizontal = scroll_rect_horizontal;
			if(contents_obj_height <= scroll_rect_obj_height) is_vertical = false;
			// The inspector booleans stay as set, so a later rebuild with more data scrolls again.
			if(contents_obj_width <= scroll_rect_obj_width) is_horizontal = false;

			// Axes the inspector left switched off stay off even when the content overflows.
			scroll_rect_obj.GetComponent<ScrollRect>().horizontal = is_horizontal;
			scroll_rect_obj.GetComponent<ScrollRect>().vertical = is_vertical;		
		}
	}


	///////////////////////////////////////////////////
	// 리스트 유닛을 생성한다.
	public virtual void createUnits(int add_index,int create_unit_nums)
	{
		// 한 열에 들어가는 아이템 갯수
		int row_unit_count =  one_row_nums;

		// 유닛 생성
		for(int i=0 ; i < create_unit_nums ; i++){
			// 오브젝트 생성
			GameObject create_obj_child = Instantiate(create_unit) as GameObject; 
			// 자식에 넣기("자기자신", false 부모 리스트그룹이 scale 변화를 줄 수 있으니 지역 스케일 조정을 하지 못하게 해야한다.)
			create_obj_child.transform.SetParent(list_group_obj.transform,false);

			// 컨테이너 리스트에 추가
			units.Add(create_obj_child);
			
			// 위치 설정(격자형 일 경우에는 배울게 많다...)
			if(list_type == ListType.Grid)
			{
				// 행열이 모두 지정되어야만 정상 작동
				if(one_row_nums != 0 && one_page_rows != 0){
					// 한번에 생성되는 리스트의 수 
					int one_create_list = one_row_nums * one_page_rows;
					// Integer division already floors; this is the page index. Example: three by
					// two pages, index 7 gives page 1.
					float mod_quant = Mathf.FloorToInt(add_index / one_create_list);
					// 한 리스트 끝나면 다시 만들어준다.
					if(add_index % one_create_list == 0){
						// 페이지 단위 그룹을 묶어주는 오브젝트 생성
						GameObject create_base_obj = new GameObject();
						// A new page container is made only when the index starts a page, so pages
						// fill in creation order.
						create_base_obj.name = "page_obj";
						
						// 트렌스폼 정보 가져오기,오브젝트 강제로 넣기
						create_base_obj.AddComponent<RectTransform>();
						RectTransform create_base_obj_rect_transform = create_base_obj.GetComponent<RectTransform>();

						// 페이지 그룹의 크기 변경(그리드의 경우만!)
						create_base_obj_rect_transform.sizeDelta = new Vector2( getListWidth(),getListHeight() );

						// 배열에 추가해준다.
						page_obj_list.Add(create_base_obj);
					}

					// 자식에 넣기("자기자신", false 부모 리스트그룹이 scale 변화를 줄 수 있으니 지역 스케일 조정을 하지 못하게 해야한다.)
					// 페이지 단위 별 그룹에 넣어준다.
					page_obj_list[(int)mod_quant].transform.SetParent(list_group_obj.transform,false);
					// 리스트 유닛에 페이지 그룹 오브젝트 등록을 한다.
					units[add_index].transform.SetParent(page_obj_list[(int)mod_quant].transform,false);
				// 행열 설정이 모두 0일경우 : 리스트 폭으로 한 행의 유닛 갯수를 계산한다.
				}else if(one_row_nums == 0 && one_page_rows == 0){
					// In this branch the column count is derived from how many units fit across
					// the list width, for example floor(640 / 150) = 4.
					row_unit_count = Mathf.FloorToInt(getListWidth() / unit_width);
				}else if(one_row_nums == 0 && one_page_rows != 0){
					// 마지막 페이지 행 갯수
					row_unit_count = Mathf.RoundToInt(list_data_count / one_page_rows);

					// 마지막 페이지 행 잔여갯수 확인 -> 해당 결과에 따라 마지막 페이지 행 갯수 보정
					float last_page_remainder = list_data_count % one_page_rows;
					if(last_page_remainder != 0){
						row_unit_count = row_unit_count + 1;
					}
				}

				// 해당 유닛의 행,열 구하기 
				// 한 행의 증가 갯수로 나누어 몫을 구하면 현재 인덱스의 행 위치가 나온다.. 한계점 도달시 나머지로 계산(최대 리스트 갯수를 넘어가거나 같은 시점에서), r
				// A paged unit is placed within its page, by its index on that page.
				int page_index = (one_row_nums != 0 && one_page_rows != 0) ? add_index % (one_row_nums * one_page_rows) : add_index;
				int column_index = page_index % row_unit_count;
				// 한열 시작후 어떻게 몇번만에 나눠졋는지 알아보는 몫   ex) 2 - > 3 - >4 ..(계속 증가) 인덱스 4에 의해서 
				int row_index = Mathf.FloorToInt(page_index / row_unit_count);

				// 각 생성된 아이템 위치 배정
				create_obj_child.transform.localPosition = new Vector3(init_pos.x + (grid_distance_x*column_index) + (unit_width*column_index),init_pos.y - (grid_distance_y*row_index) - (unit_height*row_index),0f);

			}else if(list_type == ListType.InLine)  //한열
			{
				// 유닛의 방향에 따른 위치 배정
				if(list_direct == Direct_ENUM.up){
					// add_index continues from the existing child count, so new units follow the
					// ones already placed.
					create_obj_child.transform.localPosition = new Vector3(init_pos.x,init_pos.y+(unit_distance*add_index),0);

				}else if(list_direct == Direct_ENUM.down){
					create_obj_child.transform.localPosition = new Vector3(init_pos.x,init_pos.y-(unit_distance*add_index),0);

				}else if(list_direct == Direct_ENUM.right){
					create_obj_child.transform.localPosition = new Vector3(init_pos.x+(unit_distance*add_index),init_pos.y,0);

				}else if(list_direct == Direct_ENUM.left){
					create_obj_child.transform.localPosition = new Vector3(init_pos.x-(unit_distance*add_index),init_pos.y,0);
				}
			}
			
			// 인덱스 증가값 
			add_index++;
		}
	}

	///////////////////////////////////////////////////
	// 리스트 전체 폭 구하기(리스트 스크롤창 기준)
	public virtual float getListWidth()
	{
		return list_width;
	}

	///////////////////////////////////////////////////
	// 리스트 전체 높이 구하기(리스트 스크롤창 기준)
	public virtual float getListHeight()
	{
		return list_height;
	}

	// scrollrect 사용 여부
	[System.Serializable]
	public enum IsScrollRect {
		/// <summary>
		/// Yes is 0, so a field left at the default value would read as Yes; the inline initializer
		/// sets No.
		/// </summary>
		Yes = 0,
		No = 1
	}

	// 리스트 타입
	[System.Serializable]
	public enum ListType {
		InLine = 0,
		Grid = 1
	}
}
