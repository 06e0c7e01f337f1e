using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A flat list of top-level elements under one GameObject: each frame every element is updated
/// and then rendered, and elements flagged doDelete are disposed and dropped.
/// </summary>
public class ElementManager
{
	private GameObject _root;
	private List<Element> _elements;

	/// <summary>pSize is the number of elements room is kept for at first.</summary>
	public ElementManager( string pId, int pSize )
	{
		_root = new GameObject( pId );
		_elements = new List<Element>( pSize );
	}

	/// <summary>Disposes every element, then the container.</summary>
	public void dispose()
	{
		for( int i = _elements.Count - 1; i >= 0; i-- )
		{
			_elements[i].dispose();
		}
		_elements = null;
		Object.Destroy( _root );
		_root = null;
	}

	public T addElement<T>( T pElement ) where T : Element
	{
		_elements.Add( pElement );
		pElement.rootTransform.SetParent( _root.transform, false );
		return pElement;
	}

	/// <summary>Makes room for pSize elements at once, ahead of a large batch of additions.</summary>
	public void enlargeArrayTo( int pSize )
	{
		if( _elements.Capacity < pSize )
		{
			_elements.Capacity = pSize;
		}
	}

	public void update( float dt )
	{
		// Elements added during the pass are updated from the next frame on.
		int tCount = _elements.Count;
		for( int i = 0; i < tCount; i++ )
		{
			Element tElement = _elements[i];
			if( !tElement.doDelete )
			{
				tElement.update( dt );
			}
		}

		for( int i = _elements.Count - 1; i >= 0; i-- )
		{
			Element tElement = _elements[i];
			if( tElement.doDelete )
			{
				_elements.RemoveAt( i );
				tElement.dispose();
			}
		}

		for( int i = 0; i < _elements.Count; i++ )
		{
			_elements[i].render();
		}
	}
}
