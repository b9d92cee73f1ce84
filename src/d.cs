/*
 * Calls tutorial every frame; its switch on lesson has only empty cases.
 */
using UnityEngine;

public class d : MonoBehaviour
{
	public int lesson;
	
	public virtual void Start (){}
	
	public virtual void Update (){
		
		tutorial();
	}
	
	public virtual void tutorial(){
		switch(lesson){
			case 1:
			break;
			
			case 2:
			break;
			
			case 3:
			break;
		}
	}
}
