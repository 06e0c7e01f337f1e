/*
 * Contract for cached elements: each exposes a root Transform, can be disposed, and takes a return
 * callback.
 */
using UnityEngine;

public interface ICacheableElement
{
    void dispose();
    Transform rootTransform { get; }
    void setReturnFunction(CacheReturn<ICacheableElement> pReturnFunction);
}
