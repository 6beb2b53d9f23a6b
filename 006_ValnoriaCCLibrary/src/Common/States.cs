/*
 * Two visual states of a pushable element: normal or pushed down.
 */
namespace Valnoria.CCLibrary.Common 
{
    public enum States {                                      
        Normal,                                   
        Pushed,                           
    }
}
