/*
 * Stores objects in array slots and hands out free indices from a stack. Add pops an index, stores
 * the object there and writes the index back into InnerIndex, so the object can later be removed
 * by index. RemoveAt empties the slot and pushes its index back onto the stack. Capacity starts at
 * 64 and doubles when no index is free.
 */
using System.Collections.Generic;

/// <summary>
/// 将物体里最普遍的属性提取出来，可以作为衡量一个物体是否可以回收的最普遍的指标
/// </summary>
public interface IIndexData {
	/// <summary>
	/// 在Container里的index
	/// </summary>
	int InnerIndex {
		set;
		get;
	}
}


/// <summary>
/// 可动态扩容的物体管理器
/// </summary>
public class IndexObjectContainer {
	IIndexData[] m_array;
	public IEnumerable<IIndexData> Iterator {
		get {
			return GetIterator();
		}
	}
	/// <summary>
	/// 当前可用容量
	/// </summary>
	int m_curCapacity = 64;
	public IndexObjectContainer() {
		m_array = new IIndexData[m_curCapacity];
		// init id stack
		for (int i = 0; i < m_curCapacity; ++i) {
			// Indices are pushed in ascending order, so the first Add pops 63 and the second pops
			// 62.
			m_stack.Push(i);
		}
	}

	public IEnumerable<IIndexData> GetIterator() {
		int i = 0;
		while (i < m_array.Length) {
			if(m_array[i] != null) {
				yield return m_array[i];
			}
			i++;
		}
	}

	/// <summary>
	/// Has no bounds check and returns null for a freed slot.
	/// </summary>
	public IIndexData GetGameObject(int id) {
		return m_array[id];
	}

	/// <summary>
	/// 添加：若不足则自动扩容
	/// </summary>
	public int Add(IIndexData t) {
		if(m_stack.Count == 0) {
			Expand();
		}
		int id = this.m_stack.Pop();
		m_array[id] = t;
		t.InnerIndex = id;
		return id;
	}

	public void RemoveAt(int index) {
		this.m_array[index] = null;
		this.m_stack.Push(index);
	}
	Stack<int> m_stack = new Stack<int>();

	/// <summary>
	/// Copies the old slots and pushes the new upper indices; for example, going from 64 to 128
	/// pushes 64..127, so the next Add gets 127.
	/// </summary>
	void Expand() {
		Shell.LogWarning_Debug(LogType.Log_Other, 0, "IndexObjectContainer Expand");
		IIndexData[] newArr = new IIndexData[m_curCapacity * 2];
		for(int i = 0; i < m_curCapacity; i++) {
			newArr[i] = m_array[i];
		}
		for(int i = 0; i < m_curCapacity; ++i) {
			m_stack.Push(i + m_curCapacity);
		}
		//更新数据
		m_array = newArr;
		m_curCapacity *= 2;

	}
}
