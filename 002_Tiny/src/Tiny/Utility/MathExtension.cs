/*
 * Float and quaternion helpers: a near-zero test for floats, and a quaternion power built from
 * magnitude, exponential and scalar multiplication. Pow splits the input into a unit axis and an
 * angle, scales the axis by power times that angle, exponentiates, then scales the result by the
 * magnitude raised to power.
 */
using UnityEngine;

namespace Tiny.Utility
{
	/// <summary>
	/// 数字类型的扩展
	/// </summary>
	public static class NumberExtensions
	{
		/// <summary>
		/// 判断浮点数是否为0
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
        private const float PRECISION = 0.000001f;
		public static bool FloatIszero(this float x)
		{
            // Anything within 0.000001 of zero on either side counts as zero; for example,
            // -0.0000005 returns true.
            if(Mathf.Abs(x) <= PRECISION)
            {
                return true;
            }
            return false;
		}
	}

	public static class QuaternionExtensions
	{
		public static Quaternion Pow(this Quaternion input, float power)
		{
			var inputMagnitude = input.Magnitude();
			var nomalizedQuat = new Vector3(input.x, input.y, input.z).normalized;
			var newQuat = new Quaternion(nomalizedQuat.x, nomalizedQuat.y, nomalizedQuat.z, 0);

			// For a unit quaternion with w = cos θ, Acos gives θ, so Exp yields cos(power·θ) +
			// axis·sin(power·θ), and the final scale is 1^power = 1.
			return newQuat.ScalarMultiply(power * Mathf.Acos(input.w / inputMagnitude)).Exp().ScalarMultiply(Mathf.Pow(inputMagnitude, power));
		}

		public static Quaternion Exp(this Quaternion input)
		{
			var inputA = input.w;
			var inputV = new Vector3(input.x, input.y, input.z);

			// Exp of (a, v) is e^a·(cos|v|, v̂·sin|v|), so a pure-vector input with a = 0 gives a
			// unit quaternion.
			var outputA = Mathf.Exp(inputA) * Mathf.Cos(inputV.magnitude);
			var outputV = Mathf.Exp(inputA) * (inputV.normalized * Mathf.Sin(inputV.magnitude));

			return new Quaternion(outputV.x, outputV.y, outputV.z, outputA);
		}

		public static float Magnitude(this Quaternion input)
		{
			return (Mathf.Sqrt(input.x * input.x + input.y * input.y + input.z * input.z + input.w * input.w));
		}

		public static Quaternion ScalarMultiply(this Quaternion input, float scalar)
		{
			return new Quaternion(input.x * scalar, input.y * scalar, input.z * scalar, input.w * scalar);
		}
	}
}
