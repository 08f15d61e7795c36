/*
 * Plain data object holding a category's Name and Id strings.
 */
namespace AlmeRen.Core.Objects
{
    public class CategoryObj
    {
        public string Name { get; set; }

        public string Id { get; set; }
        public CategoryObj()
        { }
    }
}
