/*
 * Unit conversions, tolerance comparisons and vector helpers for placing and turning game objects.
 * They test whether a target lies within a distance, a horizontal cone or a forward strip. They
 * turn an object to face a target on the horizontal plane, step a point toward, past or away from
 * a direction, and convert between rotation matrices and quaternions. Most helpers are static. The
 * instance ones need a MathHelper object, and its angle and rect tests write into the three shared
 * scratch vectors.
 */
using System;
using UnityEngine;
namespace DORTATIA
{
	public class MathHelper
	{
		public const float PI = 3.1415927f;
		/// <summary>
		/// Builds an event key as group * 10 + step: group 3, step 2 gives 32. Keys stay distinct
		/// only while TalkStep stays in 0–9, since group 3 step 12 and group 4 step 2 both give 42.
		/// </summary>
		public static int GetEventInfoUniqueIndex(int Talk_GroupID, int TalkStep)
		{
			int Value = Talk_GroupID * 10 + TalkStep;
			return Value;
		}
		public float Deg2Rad(float Deg)
		{
			// Multiplies by π/180, so 180 becomes about 3.1416.
			return Deg * 0.0174532924f;
		}
		public float Rad3Deg(float rad)
		{
			// Multiplies by 180/π. The angle tests use it to turn the arccos result into degrees,
			// e.g. 1.5708 rad to 90.
			float deg = rad * 57.29578f;
			return deg;
		}
		/// <summary>
		/// Scratch vectors overwritten by every IsActivateAngle and IsActiveRect call; their values
		/// mean nothing between calls.
		/// </summary>
		private Vector3 tempVector0 = default(Vector3);
		private Vector3 tempVector1 = default(Vector3);
		private Vector3 tempVector2 = default(Vector3);
		public static float MilliSecond2Float(int milliSecond)
		{
			// 1500 ms gives 1.5 s.
			float resultValue = (float)milliSecond / 1000f;
			return resultValue;
		}
		public static float Centi2Meter(int centi)
		{
			// 250 cm gives 2.5 m.
			float resultValue = (float)centi / 100f;
			return resultValue;
		}
		public static bool float2floatEquals(float first, float second, float epsilon = 0.01f)
		{
			// The exact check lets equal infinities pass, whose difference would be NaN and fail
			// the tolerance test; a difference of exactly epsilon fails because the comparison
			// below is strict.
			if (first == second) return true;
			float Value = Mathf.Abs(first - second);
			return Value < epsilon;
		}
		public static bool Vector32Vector3Equals(Vector3 first, Vector3 second, float epsilon = 0.01f)
		{
			// Each axis may differ by up to and including epsilon, unlike float2floatEquals, which
			// needs strictly less.
			if (first == second) return true;
			float x = Mathf.Abs(first.x - second.x);
			float y = Mathf.Abs(first.y - second.y);
			float z = Mathf.Abs(first.z - second.z);
			if (x > epsilon) return false;
			if (y > epsilon) return false;
			if (z > epsilon) return false;
			return true;
		}
		public bool IsActivateRange(GameObject me, GameObject target, float range)
		{
			// A missing object counts as out of range; a distance exactly equal to range counts as
			// in.
			if ((me == null) || (target == null)) return false;
			float Distance = (Vector3.Distance(me.transform.position, target.transform.position));
			if (Distance <= range) return true;
			return false;
		}
		public bool IsActivateRange(Vector3 me, Vector3 target, float range)
		{
			float Distance = (Vector3.Distance(me, target));
			if (Distance <= range) return true;
			return false;
		}
		public bool IsActivateAngle(GameObject me, GameObject target, float angle)
		{
			// Passes when the horizontal angle between me's forward and the direction to target is
			// at most angle degrees, so angle is a half-width: 45 accepts targets up to 45° to
			// either side.
			tempVector0 = me.transform.forward;
			tempVector0.Normalize();
			tempVector1 = target.transform.position - me.transform.position;
			tempVector1.Normalize();
			tempVector0.y = tempVector1.y = 0;//수평면을 기준으로 한다.
			// Near-identical directions return early, which also keeps a dot slightly above 1 away
			// from Math.Acos, where it would give NaN and fail the comparison.
			if (Vector32Vector3Equals(tempVector0, tempVector1))
			{
				return true;
			}
			float Dot = Vector3.Dot(tempVector0, tempVector1);
			// A dot of exactly zero (target straight to the side) becomes 0.1, giving arccos about
			// 84.3° instead of 90°.
			if (Dot == 0)
			{
				Dot = 0.1f;
			}
			float Ret = (float)(Math.Acos(Dot));
			Ret = Rad3Deg(Ret);
			if (Ret <= angle) return true;
			return false;
		}
		public bool IsActivateAngle(Vector3 me, Vector3 me_dir, Vector3 target, float angle)
		{
			// Same cone test as the GameObject overload, with position and facing passed in
			// directly.
			tempVector0 = me_dir;
			tempVector0.Normalize();
			tempVector1 = target - me;
			tempVector1.Normalize();
			tempVector0.y = tempVector1.y = 0;//수평면을 기준으로 한다.
			if (Vector32Vector3Equals(tempVector0, tempVector1))
			{
				return true;
			}
			float Dot = Vector3.Dot(tempVector0, tempVector1);
			if (Dot == 0)
			{
				Dot = 0.1f;
			}
			float Ret = (float)(Math.Acos(Dot));
			Ret = Rad3Deg(Ret);
			if (Ret <= angle) return true;
			return false;
		}
		public bool IsActiveRect(GameObject me, GameObject target, float width, float height, bool BackCheck = false)
		{
			tempVector0 = me.transform.forward;
			tempVector0.Normalize();
			tempVector1 = target.transform.position - me.transform.position;
			float Dot = Vector3.Dot(tempVector1, tempVector0);
			if (!BackCheck)
			{
				// Without BackCheck, targets behind or exactly beside me fail; with it, the strip
				// also extends backward.
				if (Dot <= 0) return false;
			}
			tempVector2 = me.transform.position + (tempVector0 * Dot);
			tempVector0 = target.transform.position - tempVector2;
			float Distance = Vector3.Magnitude(tempVector0);
			if (Distance <= width) return true;
			return false;
		}
		public static void DirectionTarget(GameObject baseAttacker, GameObject Target)
		{
			if (Target == null) return;
			if (baseAttacker == null) return;
			Vector3 pos1 = Target.transform.position;
			Vector3 pos2 = baseAttacker.transform.position;
			Vector3 Dir = pos1 - pos2;
			// Objects at the same spot leave the rotation unchanged, since there is no direction
			// to look along.
			if (Dir.magnitude < 0.0001f)
			{
				return;
			}
			Dir.Normalize();
			Dir.y = 0;//수평면을 기준으로 한다.
			Quaternion rotation = Quaternion.LookRotation(Dir);
			baseAttacker.transform.rotation = rotation;
		}
		public static void DirectionTarget(int baseAttackerKey, int TargetKey)
		{
			// If either lookup returns null, the rotation is left unchanged.
			GameObject baseAttacker = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetGameObject(baseAttackerKey);
			GameObject Target = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetGameObject(TargetKey);
			if (Target == null)
			{
				return;
			}
			if (baseAttacker == null)
			{
				return;
			}
			Vector3 pos1 = Target.transform.position;
			Vector3 pos2 = baseAttacker.transform.position;
			Vector3 Dir = pos1 - pos2;
			if (Dir.magnitude < 0.0001f)
			{
				return;
			}
			Dir.Normalize();
			Dir.y = 0;//수평면을 기준으로 한다.
			Quaternion rotation = Quaternion.LookRotation(Dir);
			baseAttacker.transform.rotation = rotation;
		}
		public static Vector3 GoAHeadPositionDir(Vector3 basepos, Vector3 dir, float ScaleValue)
		{
			Vector3 TargetScaleVec;
			TargetScaleVec = new Vector3();
			Vector3 DirVec = Vector3.Normalize(dir);
			TargetScaleVec = basepos + DirVec * ScaleValue;
			return TargetScaleVec;
		}
		public static Vector3 GoAHeadPositionPos(Vector3 baseAttacter, Vector3 Target, float ScaleValue)
		{
			Vector3 TargetScaleVec;
			TargetScaleVec = new Vector3();
			Vector3 Dir = Target - baseAttacter;
			Dir = Vector3.Normalize(Dir);
			TargetScaleVec = baseAttacter + (Dir * ScaleValue);
			return TargetScaleVec;
		}
		public Vector3 GoAHeadPosition(float AttackerX, float AttackerZ, float TargetX, float TargetZ, float ScaleValue)
		{
			Vector3 TargetScaleVec;
			TargetScaleVec = new Vector3();
			float XDir = TargetX - AttackerX;
			float ZDir = TargetZ - AttackerZ;
			float Length = (float)Math.Sqrt(XDir * XDir + ZDir * ZDir);
			XDir /= Length;
			ZDir /= Length;
			TargetScaleVec.x = TargetX + XDir * ScaleValue;
			TargetScaleVec.z = TargetZ + ZDir * ScaleValue;
			return TargetScaleVec;
		}

		public Vector3 GoAHeadPositionDir(float TargetX, float TargetZ, float DirX, float DirZ, float ScaleValue)
		{
			float gX = TargetX + DirX * ScaleValue;
			float gZ = TargetZ + DirZ * ScaleValue;
			Vector3 v3 = new Vector3();
			v3.x = gX;
			v3.z = gZ;
			return v3;
		}
		public Vector3 GoAHeadPosition(float AttackerX, float AttackerY, float AttackerZ, float TargetX, float TargetY, float TargetZ, float ScaleValue)
		{
			Vector3 TargetScaleVec;
			TargetScaleVec = new Vector3();
			float XDir = TargetX - AttackerX;
			float YDir = TargetY - AttackerY;
			float ZDir = TargetZ - AttackerZ;
			float Length = (float)Math.Sqrt(XDir * XDir + ZDir * ZDir);
			XDir /= Length;
			YDir /= Length;
			ZDir /= Length;
			TargetScaleVec.x = TargetX + XDir * ScaleValue;
			TargetScaleVec.y = TargetY + YDir * ScaleValue;
			TargetScaleVec.z = TargetZ + ZDir * ScaleValue;
			return TargetScaleVec;
		}
		public static Vector3 OneStepBackwordPosition(Vector3 Backworddir, Vector3 pos)
		{
			Backworddir.Normalize();
			Backworddir.y = 0;
			return pos - Backworddir;
		}
		public static Quaternion QuaternionFromMatrix(Matrix4x4 m)
		{
			Quaternion q;
			q = new Quaternion();
			// Component magnitudes come from the matrix diagonal, and Max(0, …) keeps rounding
			// from giving a negative square-root argument; the identity matrix gives w 1 and x, y,
			// z 0.
			q.w = Mathf.Sqrt(Mathf.Max(0, 1 + m[0, 0] + m[1, 1] + m[2, 2])) / 2;
			q.x = Mathf.Sqrt(Mathf.Max(0, 1 + m[0, 0] - m[1, 1] - m[2, 2])) / 2;
			q.y = Mathf.Sqrt(Mathf.Max(0, 1 - m[0, 0] + m[1, 1] - m[2, 2])) / 2;
			q.z = Mathf.Sqrt(Mathf.Max(0, 1 - m[0, 0] - m[1, 1] + m[2, 2])) / 2;
			// Signs of x, y and z come from the off-diagonal differences, while w stays
			// non-negative.
			q.x *= Mathf.Sign(q.x * (m[2, 1] - m[1, 2]));
			q.y *= Mathf.Sign(q.y * (m[0, 2] - m[2, 0]));
			q.z *= Mathf.Sign(q.z * (m[1, 0] - m[0, 1]));
			return q;
		}
		public static Matrix4x4 Matirix4x4FromQuatoerniion(Quaternion quaterion)
		{
			Matrix4x4 m;
			// Builds a rotation-only matrix, with zero translation and unit scale.
			m = Matrix4x4.TRS(Vector3.zero, quaterion, Vector3.one);
			return m;
		}

		public static void SetRotation(GameObject inpuObject, float ZaxisValue)
		{
			if (inpuObject == null) return;
			Vector3 v3;
			v3 = new Vector3();
			v3.z = ZaxisValue;
			v3.Normalize();
			Quaternion test = Quaternion.LookRotation(v3);
			inpuObject.transform.rotation = test;
		}
	}
}
