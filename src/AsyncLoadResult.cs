/*
 * Tracks a batch of asynchronous Resources loads and runs one completion action once all of them
 * have finished. Each added path starts loading at once inside a RequestProcess. Each call to
 * update hands finished requests to their own callbacks and removes them. When the list is empty,
 * it marks the batch complete and runs the batch action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AsyncLoadResult
{
	private List<RequestProcess> _requests;
	private Action _complete;
	private bool _isComplete;
	private int _initCount;

	public AsyncLoadResult( Action pComplete )
	{
		_complete 	= pComplete;
		_requests   = new List<RequestProcess>();
		_isComplete = false;
		_initCount  = 0;
	}

	public void dispose()
	{
		_complete = null;
		_requests = null;
	}

	public float percentComplete
	{
		get
		{
			if( _requests == null ){ return 1; }
			// Example: 4 requests added and 1 still pending gives (4 - 1) / 4 = 0.75.
			return (_initCount - _requests.Count) / (float)_initCount;
		}
	}
	public bool isComplete{	get{ return _isComplete; }}

	public void addRequest( string path, Action<ResourceRequest> complete )
	{
		_requests.Add( new RequestProcess( path, complete ) );
		_initCount++;
	}

	public void update( float dt )
	{
		int tRequestLen = _requests.Count;
		// Walks backward so that RemoveAt only shifts entries that have already been visited.
		while( tRequestLen-- > 0 )
		{
			if( _requests[tRequestLen].request.isDone )
			{	
				_requests[tRequestLen].completeDelegate( _requests[tRequestLen].request );
				_requests[tRequestLen].dispose();
				_requests.RemoveAt( tRequestLen );
			}
		}

		// This fires again on every later update while the list stays empty, so the owner must
		// drop the batch once isComplete is set.
		if( _requests.Count <= 0 )
		{
			_isComplete = true;
			_complete();	
		}
	}
}



public class RequestProcess
{
	public ResourceRequest request;
	public Action<ResourceRequest> completeDelegate;

	public RequestProcess( string path, Action<ResourceRequest> complete )
	{
		request = Resources.LoadAsync(path );
		completeDelegate = complete;
	}

	public void dispose()
	{
		request = null;
		completeDelegate = null;
	}
}
