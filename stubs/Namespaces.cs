// Stand-ins for namespaces the game only names in `using` lines (Firebase Cloud Messaging, the Unity
// engine's networking and social platforms): empty.
namespace Firebase.Messaging { }
namespace UnityEngine.Networking { }
namespace UnityEngine.SocialPlatforms { }
