/*
 * Loads assets by path through Unity's Resources.Load and keeps them in one Hashtable per asset
 * type, so later requests for the same path return the stored reference. Each type has a public
 * caching getter, a public non-caching getter, and a private worker that both call. Every worker
 * checks its table first, loads on a miss, and on failure either throws or returns null. A
 * matching clear method swaps in an empty table, so the next request loads from Resources again.
 */
using System;
using UnityEngine;
using System.Collections;
using Casual;

public class ResourcesLoadManager : SingletonBehaviour<ResourcesLoadManager>
{
	/// <summary>
	/// Keys are the resource paths passed in; values are the loaded assets. A missing key reads as
	/// null, which the workers treat as a cache miss.
	/// </summary>
	private Hashtable gameObjHash 				= new Hashtable();
	private Hashtable commonObjHash 			= new Hashtable();
	private Hashtable textureObjHash 			= new Hashtable();
	private Hashtable spriteObjHash 			= new Hashtable();
	private Hashtable animationClipObjHash 		= new Hashtable();
	private Hashtable animatorObjHash 			= new Hashtable();

	public GameObject getGameObj(string objName, bool isThrowException = true)
	{
		return getGameObj(objName, true, isThrowException);
	}

	/// <summary>
	/// Skips storing only: a path already cached by getGameObj is still returned from the table.
	/// </summary>
	public GameObject getGameObjDontCache(string objName, bool isThrowException = true)
	{
		return getGameObj(objName, false, isThrowException);
	}

	private GameObject getGameObj(string objName, bool isCache, bool isThrowException)
	{
		// Unity's overloaded == also treats a destroyed object as null, so such an entry counts as
		// a miss.
		GameObject ret = (GameObject)gameObjHash[objName];
		
		if( ret == null )
		{
			// The non-generic load is cast explicitly, so an asset of another type at this path
			// raises InvalidCastException rather than returning null.
			ret = (GameObject)Resources.Load(objName);
			
			
			if( ret == null )
			{
				// With isThrowException false a missing asset is returned as null and nothing is
				// cached, so the next call tries to load it again.
				if(isThrowException)
				{
					throw new Exception("File Not Found!! [File Name] -> " + objName);
				}
			}
			else
			{
				if(isCache)
				{
					// Add is reached only after the lookup missed, so the key is new in the usual
					// case.
					gameObjHash.Add(objName, ret);
				}
			}
		}

		return ret;
	}

	public void clearGameObjHash()
	{
		// Only the references held here are dropped; the assets themselves are not unloaded by
		// this method.
		gameObjHash = new Hashtable();
	}

	public UnityEngine.Object getCommonObj(string objName, bool isThrowException = true)
	{
		return getCommonObj(objName, true, isThrowException);
	}

	public UnityEngine.Object getCommonObjDontCache(string objName, bool isThrowException = true)
	{
		return getCommonObj(objName, false, isThrowException);
	}

	/// <summary>
	/// Same flow as getGameObj, returning the asset as a plain UnityEngine.Object with no type
	/// cast.
	/// </summary>
	private UnityEngine.Object getCommonObj(string objName, bool isCache, bool isThrowException)
	{
		UnityEngine.Object ret = (UnityEngine.Object)commonObjHash[objName];

		if( ret == null )
		{
			ret = Resources.Load(objName);


			if( ret == null )
			{
				if(isThrowException)
				{
					throw new Exception("File Not Found!! [File Name] -> " + objName);
				}
			}
			else
			{
				if(isCache)
				{
					commonObjHash.Add(objName, ret);
				}
			}
		}

		return ret;
	}

	public void clearCommonObjHash()
	{
		commonObjHash = new Hashtable();
	}




	public Texture getTextureObj(string objName, bool isThrowException = true)
	{
		return getTextureObj(objName, true, isThrowException);
	}

	public Texture getTextureObjDontCache(string objName, bool isThrowException = true)
	{
		return getTextureObj(objName, false, isThrowException);
	}

	private Texture getTextureObj(string objName, bool isCache, bool isThrowException)
	{
		Texture ret = (Texture)textureObjHash[objName];

		if( ret == null )
		{
			ret = (Texture)Resources.Load(objName);


			if( ret == null )
			{
				if(isThrowException)
				{
					throw new Exception("File Not Found!! [File Name] -> " + objName);
				}
			}
			else
			{
				if(isCache)
				{
					// The indexer stores by overwriting, so an existing key is replaced rather
					// than raising an exception as Add would.
					textureObjHash[objName] = ret;
				}
			}
		}

		return ret;
	}

	public void clearTextureObjHash()
	{
		textureObjHash = new Hashtable();
	}


	public Sprite getSpriteObj(string objName, bool isThrowException = true)
	{
		return getSpriteObj(objName, true, isThrowException);
	}

	public Sprite getSpriteObjDontCache(string objName, bool isThrowException = true)
	{
		return getSpriteObj(objName, false, isThrowException);
	}

	private Sprite getSpriteObj(string objName, bool isCache, bool isThrowException)
	{
		Sprite ret = (Sprite)spriteObjHash[objName];

		if( ret == null )
		{
			// The generic load asks for a Sprite directly, so no cast follows.
			ret = Resources.Load<Sprite>(objName);


			if( ret == null )
			{
				if(isThrowException)
				{
					throw new Exception("File Not Found!! [File Name] -> " + objName);
				}
			}
			else
			{
				if(isCache)
				{
					spriteObjHash.Add(objName, ret);
				}
			}
		}

		return ret;
	}

	public void clearSpriteObjHash()
	{
		spriteObjHash = new Hashtable();
	}


	public AnimationClip getAnimationClipObj(string objName, bool isThrowException = true)
	{
		return getAnimationClipObj(objName, true, isThrowException);
	}

	public AnimationClip getAnimationClipObjDontCache(string objName, bool isThrowException = true)
	{
		return getAnimationClipObj(objName, false, isThrowException);
	}

	private AnimationClip getAnimationClipObj(string objName, bool isCache, bool isThrowException)
	{
		// Same cache-then-load flow, keyed by clip path.
		AnimationClip ret = (AnimationClip)animationClipObjHash[objName];

		if( ret == null )
		{
			ret = Resources.Load<AnimationClip>(objName);


			if( ret == null )
			{ 
				if(isThrowException)
				{
					throw new Exception("File Not Found!! [File Name] -> " + objName);
				}
			}
			else
			{
				if(isCache)
				{
					animationClipObjHash.Add(objName, ret);
				}
			}
		}

		return ret;
	}

	public void clearAnimationClipObjHash()
	{
		animationClipObjHash = new Hashtable();
	}


	public RuntimeAnimatorController getAnimatorObj(string objName, bool isThrowException = true)
	{
		return getAnimatorObj(objName, true, isThrowException);
	}

	public RuntimeAnimatorController getAnimatorObjDontCache(string objName, bool isThrowException = true)
	{
		return getAnimatorObj(objName, false, isThrowException);
	}

	private RuntimeAnimatorController getAnimatorObj(string objName, bool isCache, bool isThrowException)
	{
		// Animator controllers follow the same pattern in their own table, separate from the other
		// types.
		RuntimeAnimatorController ret = (RuntimeAnimatorController)animatorObjHash[objName];

		if( ret == null )
		{
			ret = Resources.Load<RuntimeAnimatorController>(objName);


			if( ret == null )
			{
				if(isThrowException)
				{
					throw new Exception("File Not Found!! [File Name] -> " + objName);
				}
			}
			else
			{
				if(isCache)
				{
					animatorObjHash.Add(objName, ret);
				}
			}
		}

		return ret;
	}

	public void clearAnimatorObjHash()
	{
		// Empties only the controller cache; the other five tables are unaffected.
		animatorObjHash = new Hashtable();
	}
}
