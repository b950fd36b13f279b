// Stand-in for NGUI's BetterList<T>: a growable array with a public size; items may be replaced while it is enumerated.
using System;
using System.Collections.Generic;

public class BetterList<T>
{
	public T[] buffer = new T[0];

	public int size;

	public T this[int i]
	{
		get
		{
			return this.buffer[i];
		}
		set
		{
			this.buffer[i] = value;
		}
	}

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < this.size; i++)
		{
			yield return this.buffer[i];
		}
	}

	public void Add(T item)
	{
		if (this.size == this.buffer.Length)
		{
			Array.Resize(ref this.buffer, Math.Max(32, this.size * 2));
		}
		this.buffer[this.size++] = item;
	}

	public T[] ToArray()
	{
		T[] result = new T[this.size];
		Array.Copy(this.buffer, result, this.size);
		return result;
	}
}
