// Placeholder for Google Play Games, a sign-in service: Stats.cs only names its namespaces.
namespace GooglePlayGames.BasicApi { }
