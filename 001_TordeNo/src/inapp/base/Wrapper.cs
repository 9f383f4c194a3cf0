namespace Snippets
{
    //! The platform's own billing object behind InAppWrapperBase. On Android InAppWrapper holds the service connection itself, so nothing sets one.
    class Wrapper
    {
    }
}
