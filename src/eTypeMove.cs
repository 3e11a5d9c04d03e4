public enum eTypeMove
{
	//分解动画
	_delete,
	//抖动动画
	_trembling,
	//出现
	_yield
}
