// The app's data namespace. This source uses none of its classes yet, so it is declared empty.
namespace d3data
{
}
