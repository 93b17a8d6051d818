/*
 * Navigation bar styles for main pages, sub pages and modal pages.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model;

public enum NavigationBarStyle
{
    MainPage,
    SubPage,
    ModalPage
}
