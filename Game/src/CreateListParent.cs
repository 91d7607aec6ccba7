/*
 * Builds a list or grid of UI units under list_group_obj from a List of Hashtables kept in the
 * inherited server_datas_pool under server_datas_pool_key. Awake reads the unit prefab and group
 * sizes. setAllDatas then runs createUnitList, which attaches button scripts to the prefab, clones
 * only as many new units as the data needs beyond those already made, hides surplus ones, and
 * fills each shown unit from its row through assignUnitUnitValues. It then removes the scripts
 * again and sizes the content and its scroll axes. Units stay in the units list across calls, so
 * unit i always shows data row i, and the pool entry must be filled before setAllDatas runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class CreateListParent : GetDataToSetCtrl
{
	// direct
	public	GameObject create_unit;

	public enum ListType{ InLine,Grid};
	/// <summary>
	/// InLine steps units along list_direct by unit_distance; Grid lays them out in columns and
	/// rows spaced by grid_distance_x and grid_distance_y.
	/// </summary>
	public ListType list_type;

	/// <summary>
	/// Up or down makes unit_distance use the unit height, left or right uses the width; Awake sets
	/// unit_distance only for these four directions.
	/// </summary>
	public Direct_ENUM list_direct = Direct_ENUM.down;
	// when list_type is InLine,use the follow opts attr,else if list_type is Grid,use the follow attrs 
			public float delta_dis = 20;
	// when list_type is Grid,use the follow 4 attrs
			public float grid_distance_x;
			public float grid_distance_y;
			/// <summary>
			/// Units per row. With 0, createUnits derives it from one_page_rows or, if that is also
			/// 0, from list width divided by unit width.
			/// </summary>
			public int one_row_nums;		// 一行要產生幾個
			/// <summary>
			/// Rows per page. When both this and one_row_nums are non-zero, units are grouped into
			/// page objects holding one_row_nums * one_page_rows units each.
			/// </summary>
			public int one_page_rows;		// 一頁要產生幾行
	/// <summary>
	/// Created in Awake only for a paged grid, so it is read only under that same condition; holds
	/// one container per page, in page order.
	/// </summary>
	List<GameObject> page_obj_list;
			// list之間的距離
	protected float unit_distance;

	/// <summary>
	/// Offset of the first unit from its parent; its absolute values also add to the computed
	/// content size.
	/// </summary>
	public Vector2 init_pos = new Vector2(0,-150);	// 起始點
	/// <summary>
	/// Defaults that Awake replaces with the rect size of list_group_obj.
	/// </summary>
	float list_width = 640;
	float list_height = 880;

	public GameObject list_group_obj;
	// data from server
	protected string server_datas_pool_key = string.Empty;
	protected int list_data_count;

	public enum UnitType{ Button,Image};
	public UnitType unit_type = UnitType.Button;
	// when unit_type is Button,use the follow 2 opts attr 
			public enum BtnType{ ChangePanel,MsgBox,Etc};
			public BtnType btn_type = BtnType.ChangePanel;
			public ChangePanelCtrlValues change_panel_values = new ChangePanelCtrlValues();
			/// <summary>
			/// Only the asset names are used, as component type names to add to the prefab.
			/// </summary>
			public TextAsset[] on_btn_script;
			public bool is_add_long_press_func;
			// when BtnType is MsgBox,use the follow attr 
					public TextAsset[] msg_on_btn_script;
					public MsgBoxCtrlValues msg_values = new MsgBoxCtrlValues();
			
	
			
		// ScrollRect
		public enum IsScrollRect {Yes,No};
		public IsScrollRect is_scroll_rect = IsScrollRect.No;
		// when IsScrollRect is Yes,use the follow attr
				public GameObject scroll_rect_obj;
				public bool scroll_rect_horizontal;
				public bool scroll_rect_vertical;
				/// <summary>
				/// Extra padding added to the computed content width; the height field below does
				/// the same for height.
				/// </summary>
				public int delta_scroll_rect_width;
				public int delta_scroll_rect_height;
	
	/// <summary>
	/// One Hashtable per unit, fetched from the pool on each createUnitList call.
	/// </summary>
	protected List<Hashtable> unit_lists_data;
	int unit_list_nums;
	int unit_list_display_nums;
	float unit_width;
	float unit_height;
	int display_unit_first_index;
	int display_unit_last_index;
	/// <summary>
	/// Every unit made so far, in creation order. The list never shrinks; units beyond the current
	/// data count are deactivated.
	/// </summary>
	List<GameObject> units;
	float mod_quant;
	Vector2 list_group_oPos;
	
	public override void Awake()
	{
		// Must run first so server_datas_pool exists before any data is stored or read.
		base.Awake();
		RectTransform rt = create_unit.GetComponent<RectTransform>();
		unit_width = rt.rect.width;
		unit_height = rt.rect.height;
		units = new List<GameObject>();
		RectTransform g_r_t = list_group_obj.GetComponent<RectTransform>();
		list_width = g_r_t.rect.width;
		list_height = g_r_t.rect.height;
		list_group_oPos = g_r_t.anchoredPosition;

		if(list_direct == Direct_ENUM.down || list_direct == Direct_ENUM.up){
			unit_distance = unit_height + delta_dis;

			// calculates how many elements will be in the display
			unit_list_display_nums = Mathf.FloorToInt((list_height - (Mathf.Abs(init_pos.y) - unit_height/2))/unit_distance);			
			display_unit_last_index = unit_list_display_nums - 1;
		
			// calculates how many elements will be totally in the display and in the hidding block
			unit_list_nums = unit_list_display_nums * 3;
		}
		else if(list_direct == Direct_ENUM.left || list_direct == Direct_ENUM.right){
			unit_distance = unit_width + delta_dis;
		}			

		if(list_type == ListType.Grid && one_row_nums != 0 && one_page_rows != 0)
			page_obj_list = new List<GameObject>();		
	}
	
	/// <summary>
	/// For button units, adds each named script to the prefab if it is missing, so the clones made
	/// next inherit it; delPerfabUnitScript takes them off again afterwards.
	/// </summary>
	public virtual void addPerfabUnitScript()
	{
		// for button
		// add script component to unit_unit prefab
		if(unit_type == UnitType.Button){			
			for(int on_btn_script_I=0;on_btn_script_I<on_btn_script.Length;on_btn_script_I++){
				string script_name = on_btn_script[on_btn_script_I].name;					
				if(create_unit.GetComponent(script_name) == null)
					create_unit.AddComponent(script_name);
			}
		}					
	}
	
	public virtual void setAllDatas()
	{
		// Passes the instance fields in; createUnitList's parameters shadow the fields of the same
		// names.
		createUnitList(list_direct,delta_dis,unit_distance,init_pos,list_width,list_height,create_unit,server_datas_pool_key,list_group_obj);			
	}
	
	/// <summary>
	/// The key's text before its first underscore picks the action: text sets a child Text,
	/// imageShow and visible toggle children, image sets a Sprite, group recurses into a nested
	/// Hashtable, and unitInteractable and alpha act on the unit itself. Keys with other prefixes
	/// are skipped.
	/// </summary>
	public virtual void assignUnitUnitValues(GameObject unit_unit , Hashtable unit_unit_datas)
	{
		foreach(DictionaryEntry reg_data in unit_unit_datas){
			string data_key = reg_data.Key.ToString();
						
			// The child is looked up by the whole key, e.g. "text_name" sets the child named
			// "text_name".
			Transform target_unit = unit_unit.transform.Find(data_key);
			
			// DISPLAY_DATA_keys
			string data_type = data_key.Split('_')[0];
			if(data_type == "text"){				
				target_unit.GetComponent<Text>().text = (string)unit_unit_datas[data_key];
			}
			else if(data_type == "imageShow"){
				object data_unit_unit_type_is_bool = unit_unit_datas[data_key];
				// Only a bool value toggles the child; a value of any other type leaves it as it
				// is.
				if(data_unit_unit_type_is_bool.GetType() == typeof(bool))
					target_unit.gameObject.SetActive((bool)data_unit_unit_type_is_bool);
			}
			else if(data_type == "unitInteractable"){
				unit_unit.GetComponent<Button>().interactable = (bool)unit_unit_datas[data_key];
			}
			else if(data_type == "image"){	
				// A non-null value is cast with as, so a value that is not a Sprite assigns null;
				// a null value hides the child by setting its CanvasGroup alpha to 0 and leaves
				// the sprite alone.
				if(unit_unit_datas[data_key] != null){
					if(target_unit.GetComponent<CanvasGroup>())
						target_unit.GetComponent<CanvasGroup>().alpha = 1;
						
					Sprite sri = unit_unit_datas[data_key] as Sprite;
					target_unit.GetComponent<Image>().sprite = sri;
				}
				else{
					target_unit.GetComponent<CanvasGroup>().alpha = 0;
				}
			}
			else if(data_type == "group"){
				assignUnitUnitValues(target_unit.gameObject,unit_unit_datas[data_key] as Hashtable);
			}
			// assign visible type datas
			else if(data_type == "visible"){
				// The child name is the key after the prefix, e.g. "visible_Icon" toggles the
				// child "Icon".
				string gameObject_name = data_key.Substring((data_type.Length) + 1);				
				GameObject gameObject = unit_unit.transform.Find(gameObject_name).gameObject;
				bool assign_value = (bool)unit_unit_datas[data_key];				
				gameObject.SetActive(assign_value);				
			}
			// other type datas
			else if(data_type == "alpha"){				
				// Convert.ToSingle accepts an int, a double or a numeric string.
				unit_unit.GetComponent<CanvasGroup>().alpha = System.Convert.ToSingle(unit_unit_datas[data_key]);
			}
		}
	}
	
	public virtual void createUnitList(Direct_ENUM list_direct , float delta_dis ,float unit_distance , Vector2 init_pos , float list_width , float list_height,GameObject create_unit , string server_datas_pool_key , GameObject list_group_obj)
	{
		addPerfabUnitScript();
	
		// The pool entry must be a List<Hashtable>; the as cast turns any other type into null.
		unit_lists_data = server_datas_pool[server_datas_pool_key] as List<Hashtable>;
		
		list_data_count = unit_lists_data.Count;	
	
		// units already made (a paged grid's group holds its page objects, not the units)
		int child_count = units.Count;
		// Negative or zero means enough units already exist, so the extra ones are hidden
		// rather than destroyed.
		int create_unit_nums = list_data_count - child_count;
		
		int list_width_tmp = 0;
		int list_height_tmp = 0;
		// New units take indices after the existing ones. Example: with 5 units and 8 rows, units
		// 5 to 7 are created; with 3 rows, units 3 and 4 are hidden.
		int unit_I = child_count;
		
		// if not enough , create unit		
		if(create_unit_nums > 0)
			createUnits(unit_I,create_unit_nums);
		else{			
			// set rest data to  (down display) ... down to up
			for(int list_I = list_data_count;list_I < child_count;list_I++){				
				units[list_I].SetActive(false);
			}
		}

		// reset all unit data
		for(int list_I = 0;list_I < list_data_count;list_I++){
			// relock add its's position
			units[list_I].SetActive(true);					
			
			// Each shown unit is overwritten only for the keys its new row holds, so values for
			// keys missing from the row stay from an earlier call.
			Hashtable unit_unit_datas = unit_lists_data[list_I];
			
			assignUnitUnitValues(units[list_I],unit_unit_datas);
		}
				

		// if page_obj  exist,delete
		if(list_type == ListType.Grid && one_row_nums != 0 && one_page_rows != 0){
			// After refilling, every page except the first is deactivated, so page 0 is the one
			// left showing.
			int page_obj_len = page_obj_list.Count;
			if(page_obj_len > 1){				
				for(int I=1;I<page_obj_len;I++)
					page_obj_list[I].SetActive(false);
			}
		}
		
		// Runs after cloning, so the clones keep their copies while the prefab goes back to its
		// earlier set of components.
		delPerfabUnitScript();

		if(list_type == ListType.InLine){
			if(list_direct == Direct_ENUM.up || list_direct == Direct_ENUM.down){
				list_width_tmp = (int)((unit_width) + Mathf.Abs(init_pos.x) + delta_scroll_rect_width);
				// Example: init_pos.y -150, unit_height 100, delta_dis 20 and 8 rows give 150 +
				// 800 + 140 = 1090, plus the height padding.
				list_height_tmp = (int)((Mathf.Abs(init_pos.y)+unit_height*(list_data_count)+delta_dis*(list_data_count-1))+delta_scroll_rect_height);					
			}
			else if(list_direct == Direct_ENUM.left || list_direct == Direct_ENUM.right){
				list_height_tmp = (int)(unit_height + Mathf.Abs(init_pos.y) + delta_scroll_rect_height);
				list_width_tmp = (int)((Mathf.Abs(init_pos.x) + unit_width*(list_data_count) + delta_dis*(list_data_count - 1)) + delta_scroll_rect_width);
			}
		}
		else if(list_type == ListType.Grid){
			list_width_tmp = (int)(Mathf.Abs(init_pos.x) + (grid_distance_x + unit_width) * (one_row_nums) + delta_scroll_rect_width);
			if(one_page_rows == 0){
				// Row count is rounded up, e.g. 7 items at 3 per row give 3 rows.
				// With neither count set, the row takes as many units as createUnits puts in it.
				int grid_row_nums = one_row_nums != 0 ? one_row_nums : Mathf.FloorToInt(getListWidth() / unit_width);
				int last_grid_group_obj_rows = list_data_count / grid_row_nums;
				if(list_data_count % grid_row_nums != 0)
				        last_grid_group_obj_rows++;
				
				list_height_tmp = (int)(Mathf.Abs(init_pos.y)+(grid_distance_y+unit_height)*last_grid_group_obj_rows + delta_scroll_rect_height);
			}
			else{
				// A paged grid's content is one page tall, whatever the data count.
				list_height_tmp = (int)(Mathf.Abs(init_pos.y)+(grid_distance_y+unit_height)*one_page_rows + delta_scroll_rect_height);
			}
		}
        
		// Sizing and axis toggling depend on scroll_rect_obj being assigned, not on
		// is_scroll_rect.
		if(scroll_rect_obj){
			RectTransform list_group_rt = list_group_obj.GetComponent<RectTransform>();
			// sizeDelta
			list_group_rt.sizeDelta = new Vector2(list_width_tmp,list_height_tmp);
		
			RectTransform scroll_rect_rt = scroll_rect_obj.GetComponent<RectTransform>();
			int scroll_rect_width = (int)(scroll_rect_rt.rect.width);
			int scroll_rect_height = (int)(scroll_rect_rt.rect.height);
		
			// Scrolling on an axis is turned off when the content fits; the inspector values stay,
			// so a later call with more content scrolls again.
			bool is_vertical = scroll_rect_vertical, is_horizontal = scroll_rect_horizontal;
			if(list_height_tmp <= scroll_rect_height)
				is_vertical = false;
			if(list_width_tmp <= scroll_rect_width)
				is_horizontal = false;
				        
			scroll_rect_obj.GetComponent<ScrollRect>().horizontal = is_horizontal;
			scroll_rect_obj.GetComponent<ScrollRect>().vertical = is_vertical;					
		}		
	}
	
	/// <summary>
	/// Clones create_unit_nums units for indices starting at add_index, wires button clones by
	/// message and places each unit by its index.
	/// </summary>
	public virtual void createUnits(int add_index , int create_unit_nums)
	{
		// 依序放unit_unit
		int grid_row_nums = one_row_nums;		
		int grid_page_rows = one_page_rows;
		for(int create_unit_num = 0;create_unit_num < create_unit_nums;create_unit_num++){									
			// only buttons need to add script
			GameObject unit  = Instantiate(create_unit) as GameObject;			
						
			if(unit_type == UnitType.Button){				
				// With DontRequireReceiver, a unit that has no matching method ignores the
				// message.
				unit.SendMessage("setAddLongPressFunc",is_add_long_press_func,SendMessageOptions.DontRequireReceiver);
				unit.SendMessage("sendSetLongPress",SendMessageOptions.DontRequireReceiver);
								
				// addListener gets want_data, panel_dis and panel_act, with msg_values added for
				// MsgBox; Etc sends an empty array.
				if(btn_type == BtnType.MsgBox)
					unit.SendMessage("addListener",new UnityScript.Lang.Array(change_panel_values.want_data,change_panel_values.panel_dis,change_panel_values.panel_act,msg_values),SendMessageOptions.DontRequireReceiver);
				else if(btn_type == BtnType.ChangePanel)
					unit.SendMessage("addListener",new UnityScript.Lang.Array(change_panel_values.want_data,change_panel_values.panel_dis,change_panel_values.panel_act),SendMessageOptions.DontRequireReceiver);
				else
					unit.SendMessage("addListener",new UnityScript.Lang.Array(),SendMessageOptions.DontRequireReceiver);
			}
						
			// add to tmp units
			unit.transform.SetParent(list_group_obj.transform,false);			
			// The unit is added before it is positioned, so units[add_index] is this same unit in
			// the paged branch below.
			units.Add(unit);			

					
			// set units transform's position
			if(list_type == ListType.Grid){
				if(one_row_nums != 0 && one_page_rows != 0){
					int grid_total_nums = grid_row_nums * grid_page_rows;
					// Example: 3 per row and 2 rows give 6 per page, so index 7 is on page 1; a
					// new page object is made whenever an index starts a page.
					int grid_page_nums = Mathf.FloorToInt(add_index / grid_total_nums);								
					if(add_index % grid_total_nums == 0){
						GameObject create_page_obj  = new GameObject();
						create_page_obj.name = "page_obj";
						create_page_obj.AddComponent<RectTransform>();
						RectTransform create_page_obj_rt  = create_page_obj.GetComponent<RectTransform>();							
						create_page_obj_rt.sizeDelta = new Vector2(getListWidth(),getListHeight());
						page_obj_list.Add(create_page_obj);
					}
								
					page_obj_list[grid_page_nums].transform.SetParent(list_group_obj.transform,false);											
					units[add_index].transform.SetParent(page_obj_list[grid_page_nums].transform,false);
				}
				else if(one_row_nums == 0 && one_page_rows != 0){ // need to divide into page
					// Here one_page_rows acts as the row count, so units per row is rounded up: 10
					// items over 3 rows give 3 remainder 1, so 4 per row.
					grid_row_nums = Mathf.RoundToInt(list_data_count / one_page_rows);
					float grid_page_remainder = list_data_count % one_page_rows;
					if(grid_page_remainder != 0)
						grid_row_nums++;
				}
				else if(one_row_nums == 0 && one_page_rows == 0){
					// Example: list width 640 and unit width 150 give 4 per row.
					grid_row_nums = Mathf.FloorToInt(getListWidth() / unit_width);
				}
				
				// A paged unit is placed within its page, by its index on that page.
				int page_index = (one_row_nums != 0 && one_page_rows != 0) ? add_index % (grid_row_nums * grid_page_rows) : add_index;
				// Column is the index modulo units per row and row is the quotient, e.g. index 7
				// at 3 per row is column 1, row 2.
				int grid_group_obj_remainder = page_index % grid_row_nums;
				int grid_group_obj_index = Mathf.FloorToInt(page_index / grid_row_nums); // 找出屬於那一個
				// grid_group_obj_remainder by init_pos.x  + margin_each_unit * grid_group_obj_remainder + unit_width * grid_group_obj_remainder 
				// grid_group_obj_index by init_pos.y - margin_each_unit * grid_group_obj_index  - unit_height * grid_group_obj_index
				Transform unit_tr = unit.transform;
				// Example: init_pos (0, -150), grid_distance_x 10, unit_width 150, column 1, row 0
				// give a point of (160, -150), converted through the unit's own transform after
				// parenting.
				unit_tr.position = unit_tr.TransformPoint((init_pos.x+grid_distance_x*(grid_group_obj_remainder)+unit_width*(grid_group_obj_remainder)),init_pos.y-grid_distance_y*grid_group_obj_index-unit_height*grid_group_obj_index,0);
			}
			else if(list_type == ListType.InLine){
				// Up adds unit_distance per index and down subtracts it; right and left do the
				// same on x.
				if(list_direct == Direct_ENUM.up)						
					unit.transform.position = unit.transform.TransformPoint(init_pos.x , (init_pos.y + unit_distance * add_index),0);
				else if(list_direct == Direct_ENUM.down)
					unit.transform.position = unit.transform.TransformPoint(init_pos.x , (init_pos.y - unit_distance * add_index),0);
				else if(list_direct == Direct_ENUM.right)
					unit.transform.position = unit.transform.TransformPoint(init_pos.x + unit_distance * add_index,init_pos.y,0);
				else if(list_direct == Direct_ENUM.left)
					unit.transform.position = unit.transform.TransformPoint(init_pos.x - unit_distance * add_index,init_pos.y,0);
			}
			
			add_index++;			
		}
	}
	
		
	/// <summary>
	/// Takes off the prefab the scripts addPerfabUnitScript added; the true argument lets
	/// DestroyImmediate act on a prefab asset.
	/// </summary>
	public virtual void delPerfabUnitScript()
	{
		// delete add script component for unit_unit prefab		
		if(unit_type == UnitType.Button){			
			for(int on_btn_script_I=0;on_btn_script_I<on_btn_script.Length;on_btn_script_I++){
				string script_name = on_btn_script[on_btn_script_I].name;				
				if(create_unit.GetComponent(script_name) != null)
					Object.DestroyImmediate(create_unit.GetComponent(script_name),true);
			}
		}					
	}	
	
	/// <summary>
	/// Used for per-row counts and page sizes, so an override changes grid layout as well.
	/// </summary>
	public virtual float getListWidth()
	{
		return list_width;
	}

	public virtual float getListHeight()
	{
		return list_height;
	}
}
