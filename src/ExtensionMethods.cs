/*
 * Extension methods on Transform that change its world position, either replacing the x coordinate
 * or adding an offset given as separate values, a Vector3 or a Vector2.
 */
using UnityEngine;

internal static class ExtensionMethods {

	// 使用例　trans.SetX(0);
	public static void SetX( this Transform trans, float x ){
		// position returns a copy, so a new vector is built and assigned back.
		trans.position = new Vector3(x,trans.position.y,trans.position.z) ;
	}

	// 使用例　trans.MoveBy(0,0,10);
	public static void MoveBy(this Transform trans, float dx = 0, float dy = 0, float dz = 0) {
		Vector3 v = trans.position;
		v.x+=dx;
		v.y+=dy;
		v.z+=dz;
		trans.position = v;
	}

	// 使用例 trans.MoveBy(new Vector3(x,y,z));
	public static void MoveBy(this Transform trans, Vector3 dv) {
		Vector3 v = trans.position;
		v.x+=dv.x;
		v.y+=dv.y;
		v.z+=dv.z;
		trans.position = v;
	}

	// used to move in space

	// 使用例 trans.MoveBy(new Vector2(x,y));
	public static void MoveBy(this Transform trans, Vector2 dv) {
		// Only x and y move; z keeps its current value.
		Vector3 v = trans.position;
		v.x+=dv.x;
		v.y+=dv.y;
		trans.position = v;
	}




	

}
