namespace BackItUp.Infrastructure.Events
{
    //Create a delegate type to enable the eventhandler
    public delegate void HttpServerEventHander(object sender, HttpServerEventArgs args);

}
