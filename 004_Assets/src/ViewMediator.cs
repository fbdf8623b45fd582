// Mediator between a View and its data; View only holds a reference to it.
public class ViewMediator
{
}
