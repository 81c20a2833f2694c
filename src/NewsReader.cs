/*
 * Singleton component that declares no members of its own.
 */
using UnityEngine;

public class NewsReader : SingletonMonoBehaviour<NewsReader>
{
    
}
