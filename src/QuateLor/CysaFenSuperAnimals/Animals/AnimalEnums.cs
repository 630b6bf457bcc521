/*
 * The classifications an Animal asset carries. Category lists the nine categories in the order
 * of the collection screen's decks; the others name no member that the code uses.
 */
namespace QuateLor.CysaFenSuperAnimals.Animals
{
    public enum Category
    {
        Fastest,
        Toughest,
        Deadliest,
        Smartest,
        Fiercest,
        Weirdest,
        Sneakiest,
        Loudest,
        Showiest
    }

    public enum Status
    {
    }

    public enum Class
    {
    }

    public enum Habitat
    {
    }

    public enum Diet
    {
    }
}
