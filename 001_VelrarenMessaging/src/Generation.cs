/*
 * Defines the handler signature that is passed a new generation number.
 */
namespace Velraren.Messaging
{
  public delegate void GenerationEvent(int newGeneration);
}
