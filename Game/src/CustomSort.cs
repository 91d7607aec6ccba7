/*
 * Compares two Hashtable rows by the integer under one key, for sorting rows in ascending or
 * descending order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CustomSort : IComparer
{
	private string sort_key;
	private bool is_increase;
	
	public CustomSort(string sort_key,bool is_increase)
	{
		this.sort_key = sort_key;
		this.is_increase = is_increase;
	}	

	public virtual int Compare(object x, object y)
	{
		Hashtable h_x = x as Hashtable;
		Hashtable h_y = y as Hashtable;
		int return_value; 
		// The value is turned into text and parsed, so ints and numeric strings both work.
		int xValue = int.Parse(h_x[sort_key] + string.Empty);
		int yValue = int.Parse(h_y[sort_key] + string.Empty);
		
		// Descending order swaps the operands.
		if(is_increase)
			return_value = xValue.CompareTo(yValue);
		else
			return_value = yValue.CompareTo(xValue);		
		
		return return_value;
	}
}
