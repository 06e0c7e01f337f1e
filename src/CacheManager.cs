using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of reusable elements, one per class. Each pool fills up to its size a few elements at a
/// time through processFill, hands elements out with requestElement and takes them back when
/// they dispose themselves (through the CacheReturn given to them). Free elements wait, inactive,
/// under a container GameObject named for the pool.
/// </summary>
public class CacheManager
{
	private Dictionary<Type, Pool> _pools;
	private List<Pool> _order;

	public CacheManager()
	{
		_pools = new Dictionary<Type, Pool>();
		_order = new List<Pool>();
	}

	/// <summary>Destroys every pooled element, free or handed out, and the containers.</summary>
	public void dispose()
	{
		foreach( Pool tPool in _order )
		{
			tPool.dispose();
		}
		_pools = null;
		_order = null;
	}

	/// <summary>
	/// Adds a pool of T under a container named pContainerId. It fills to pFill elements through
	/// processFill; whenever a request leaves fewer than pMinFree free, pGrow more are made.
	/// </summary>
	public void addCache<T>( string pContainerId, int pFill, int pMinFree, int pGrow ) where T : Element, ICacheableElement, new()
	{
		Pool tPool = new Pool( pContainerId, pFill, pMinFree, pGrow, () => new T() );
		_pools[typeof( T )] = tPool;
		_order.Add( tPool );
	}

	/// <summary>
	/// Makes up to pCount elements for the pools that are not yet full, in the order they were
	/// added. Returns true once every pool is full.
	/// </summary>
	public bool processFill( int pCount )
	{
		foreach( Pool tPool in _order )
		{
			while( pCount > 0 && tPool.needsFill )
			{
				tPool.make();
				pCount--;
			}
			if( pCount <= 0 )
			{
				break;
			}
		}
		foreach( Pool tPool in _order )
		{
			if( tPool.needsFill )
				return false;
		}
		return true;
	}

	/// <summary>A free T from its pool, made on the spot if none is free.</summary>
	public T requestElement<T>() where T : Element, ICacheableElement
	{
		return (T)_pools[typeof( T )].request();
	}

	// =========================================================
	//
	// POOL
	//
	// =========================================================

	private class Pool
	{
		private GameObject _container;
		private Func<ICacheableElement> _factory;
		private Stack<ICacheableElement> _free;
		private List<ICacheableElement> _all;
		private int _fill;
		private int _minFree;
		private int _grow;

		public Pool( string pContainerId, int pFill, int pMinFree, int pGrow, Func<ICacheableElement> pFactory )
		{
			_container = new GameObject( pContainerId );
			_factory = pFactory;
			_free = new Stack<ICacheableElement>();
			_all = new List<ICacheableElement>();
			_fill = pFill;
			_minFree = pMinFree;
			_grow = Mathf.Max( 1, pGrow );
		}

		public bool needsFill { get { return _all.Count < _fill; } }

		public void make()
		{
			ICacheableElement tElement = _factory();
			tElement.setReturnFunction( _return );
			_all.Add( tElement );
			_park( tElement );
		}

		public ICacheableElement request()
		{
			if( _free.Count == 0 )
			{
				for( int i = 0; i < _grow; i++ )
					make();
			}
			ICacheableElement tElement = _free.Pop();
			if( _free.Count < _minFree )
			{
				for( int i = 0; i < _grow; i++ )
					make();
			}
			tElement.rootTransform.SetParent( null, false );
			tElement.rootTransform.gameObject.SetActive( true );
			return tElement;
		}

		private void _return( ICacheableElement pElement )
		{
			if( _container == null || _free.Contains( pElement ) )
			{
				return;
			}
			_park( pElement );
		}

		private void _park( ICacheableElement pElement )
		{
			pElement.rootTransform.gameObject.SetActive( false );
			pElement.rootTransform.SetParent( _container.transform, false );
			_free.Push( pElement );
		}

		public void dispose()
		{
			foreach( ICacheableElement tElement in _all )
			{
				if( tElement.rootTransform != null )
					UnityEngine.Object.Destroy( tElement.rootTransform.gameObject );
			}
			UnityEngine.Object.Destroy( _container );
			_container = null;
			_free.Clear();
			_all.Clear();
		}
	}
}
