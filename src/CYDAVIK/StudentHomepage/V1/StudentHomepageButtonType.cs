/*
 * Homepage button kinds; the built layout has one button per kind.
 */
namespace CYDAVIK.StudentHomepage.V1
{
    public enum StudentHomepageButtonType
    {
        BASICS,
        CLASSROOM
    }
}
