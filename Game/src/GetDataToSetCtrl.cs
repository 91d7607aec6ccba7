/*
 * Base for UI controllers. It owns server_datas_pool, a Hashtable that Awake creates and
 * subclasses fill and read by key, and it pushes single values into scene objects found by tag or
 * by name. setDisplayData takes the name's text before its first underscore to choose how the
 * value is applied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class GetDataToSetCtrl : MonoBehaviour
{	
	protected Hashtable server_datas_pool;
	public List<GameObject> manual_datas;
	
	public virtual void Awake()
	{
		server_datas_pool = new Hashtable();
	}
	
	public virtual void Start()
	{
	
	}
	
	public virtual void Update()
	{
	
	}
		
	public virtual void getData(string[] update_arr)
	{
		
	}
	
	public virtual void setDisplayData(FindObjMethod_ENUM find_method , string find_name , object data)
	{		
		try{			
			GameObject[] gameObjects = null;
			GameObject gameObject = null;						
			if(find_method == FindObjMethod_ENUM.FIND_TAG){
				gameObjects = GameObject.FindGameObjectsWithTag(find_name);
			}
			else{
				gameObjects = new GameObject[]{GameObject.Find(find_name)};
			}
			
			// Only the first tagged match is updated; no match or a null from GameObject.Find
			// throws, and the catch logs the name.
			gameObject = gameObjects[0];	
					
			string data_type = find_name.Split('_')[0];
			if(data_type == "imageNumber"){
				gameObject.GetComponent<NumbersCtrl>().setNumber(System.Convert.ToInt32(data));
			}
			else if(data_type == "text"){
				gameObject.GetComponent<Text>().text = data.ToString();
			}
			else if(data_type == "image"){				
				// For image, data is a Resources path to a Sprite.
				string resource_path = data as string;
				Sprite resource_sriPf = Resources.Load(resource_path,typeof(Sprite)) as Sprite;
				gameObject.GetComponent<Image>().sprite = resource_sriPf;
			}						
		}
		catch (System.Exception){ // 找不到此名字
			Debug.LogError("can't find '" + find_name + "' Tag");
		}
	}
	
	public virtual object getServerData(object index)
	{
		return server_datas_pool[index];
	}
}
