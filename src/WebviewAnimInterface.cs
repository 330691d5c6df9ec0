/// <summary>
/// Contract for an animation that is stepped with input, drawn and polled for completion.
/// </summary>
interface WebviewAnimInterface {
	
	void main( ValteRioInput input );
	void draw();
	bool isEnd();

}
