using System;
using System.Linq;
using System.Text;
using UnityEngine;



/// <summary>
/// Nothing keeps min at or below max.
/// </summary>
[Serializable]
public struct FloatRange {


	[SerializeField]
	float min;
	[SerializeField]
	float max;
	public FloatRange(float min, float max)
	{
		this.min = min;
		this.max = max;
	}

	public float Min {
		get {
			return this.min;
		}
		set {
			this.min = value;
		}
	}
	public float Max {
		get {
			return this.max;
		}
		set {
			this.max = value;
		}
	}



	/// <summary>
	/// Set the interval min to 'min'  and the interval max to 'max' .
	/// </summary>
	public void Set(float min, float max)
	{
		this.min = min;
		this.max = max;
	}

	/// <summary>
	/// Gets a random value between the specified min and max (inclusive).
	/// </summary>
	/// <returns>A random value between the specified min and max (inclusive).</returns>
	public float Get()
	{
		// Both ends are included for floats, so equal min and max always returns min.
		return UnityEngine.Random.Range(this.min, this.max);
	}

	public override bool Equals (object obj)
	{
		// Unboxing throws for null or any other type instead of returning false.
		return Equals((FloatRange)obj);
	}
	public bool Equals(FloatRange other)
	{
		return min == other.min && max == other.max;
	}
	public override string ToString ()
	{
		return string.Format ("[FloatRange: Min={0}, Max={1}]", this.Min, this.Max);
	}


}

/// <summary>
/// Serializable helper struct to provide an UnityEditor friendly way to define a range of <i>int</i> values. Can handle property drawers and decorators.
/// </summary>
[Serializable]
public struct IntRange 
{
	[SerializeField]
	int min;
	[SerializeField]
	int max;
	
	public IntRange(int min, int max)
	{
		this.min = min;
		this.max = max;
	}

	public int Min {
		get {
			return this.min;
		}
		set {
			this.min = value;
		}
	}
	public int Max {
		get {
			return this.max;
		}
		set {
			this.max = value;
		}
	}

	/// <summary>
	/// Set the interval min to <i>min</i> and the interval max to <i>max</i>.
	/// </summary>
	public void Set(int min, int max)
	{
		this.min = min;
		this.max = max;
	}

	/// <summary>
	/// Gets a random value between the specified Min (inclusive) and Max (exclusive).
	/// </summary>
	/// <returns>A random value between this instance's specified Min (inclusive) and Max (exclusive).</returns>
	public int Get()
	{
		// The int overload excludes max: min 1, max 4 yields 1, 2 or 3. Equal bounds return min.
		return UnityEngine.Random.Range(this.min, this.max);
	}

	public override bool Equals (object obj)
	{
		return Equals((IntRange)obj);
	}
	public bool Equals(IntRange other)
	{
		return min == other.min && max == other.max;
	}
	

	/// <summary>
	/// Returns a textual representation of this instance.
	/// </summary>
	/// <returns>The string reprentation of this IntRange.</returns>
	public override string ToString ()
	{
		return string.Format ("[IntRange: Min={0}, Max={1}]", this.Min, this.Max);
	}
}

/// <summary>
/// Serializable helper struct to provide an UnityEditor friendly way to define a group of <i>float</i> values. Can handle property drawers and decorators.
/// </summary>
[Serializable]
public struct FloatGroupRange 
{
	public float[] value;
	
	public FloatGroupRange(params float[] value)
	{
		// Copies the array, so later edits to the caller's array do not reach this group.
		this.value = new float[value.Length];
		for (int i = 0; i < this.value.Length; i++) {
			this.value[i] = value[i];
		}
	}
	
	
	/// <summary>
	/// Gets one of the values of this group at random.
	/// </summary>
	/// <returns>A randomly picked value of this instance.</returns>
	public float Get()
	{
		// A null or empty group throws here. Check Empty first.
		int index = UnityEngine.Random.Range(0, this.value.Length);
		return value[index];
	}
	
	public override bool Equals (object obj)
	{
		return Equals((FloatGroupRange)obj);
	}
	public bool Equals(FloatGroupRange other)
	{
		// Null and zero-length groups are equal to each other.
		if (this.Empty || other.Empty) {
			return this.Empty && other.Empty;
		} 
		return this.value.SequenceEqual(other.value);
	}

	
	/// <summary>
	/// Returns a textual representation of this instance.
	/// </summary>
	public override string ToString ()
	{
		if (Empty) {
			return "FloatGroupRange with no values";
		}
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("FloatGroupRange with values: ");
		// Stops one short so the last value is written without a trailing separator.
		for (int i = 0; i < value.Length-1; i++) {
			sb.AppendFormat("{0}, ", this.value[i]);
		} 

		if (value.Length > 0) {
			sb.AppendFormat("{0}", this.value[this.value.Length-1]);
		}
		

		return sb.ToString();
	}

	public bool Empty {
		get {
			return this.value == null || this.value.Length == 0;
		}
	}
}
