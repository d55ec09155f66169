/*
 * An Entry subclass that adds no behavior; its constructor is empty.
 */
namespace MimeTor.Controls;
public class BorderlessEntry : Entry
{
    public BorderlessEntry()
    {
    }
}
