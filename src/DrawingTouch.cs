using UnityEngine;

/// <summary>
/// A drag draws a two-point line; on release a BoxCollider2D matching its length and angle is
/// added, or none if the drag was too short.
/// </summary>
public class DrawingTouch : MonoBehaviour
{

	private LineRenderer line;
	private Vector3 mousePos, startPos, endPos;
	public Transform emptyPos;
	public Material lineMaterial;
	bool empty = true;


	void Start()
	{
		if (PlayerPrefs.GetInt("Control") == 1)
		{
		}
	}

	void Update()
	{
		if (Time.timeScale > 0.0f)                                                                                  //пока игра не на паузе
		{
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);                                         //позиция мыши на экране
			// emptyPos follows the pointer while no line is being drawn, so after the press it
			// stays at the press point and serves as the reference for the minimum length.
			if (empty)																								//пока не была зарисована линия(когда была зарисована линия empty=false)
																													//держать позицию emptyPos в этих координатах(для соблюдения минимальной длины линии)
			{
				emptyPos.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);                           //позиция emptyPos 
			}

			if (Input.GetMouseButtonDown(0))                                                                       //создание линии
			{
				empty = false;																						//уже что-то зарисовано
				// A press while a line is still being drawn does not start another.
				if (line == null)
				{
					createLine();                                                                                  //создание линии в нужном месте
					// ScreenToWorldPoint keeps the camera's z; zeroing it keeps the points on the
					// 2D plane so distances and the collider ignore depth.
					mousePos.z = 0.0f;                                                                             //сброс координаты z
					line.SetPosition(0, mousePos);                                                                 //одна позиция линии - где мы нажали
					startPos = mousePos;                                                                           //запоминаем начальную позицию
				}
			}

			else if (Input.GetMouseButtonUp(0))                                                                    //когда отпускаем линию
			{
				empty = true;																						//подготовка к следующей линии
				if (line)
				{
					mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);                                //опять берём позицию мыши
					mousePos.z = 0.0f;                                                                             //сброс координаты z
					line.SetPosition(1, mousePos);                                                                 //вторая точка для линии - где мы отпустили кнопку 
					endPos = mousePos;                                                                             //запоминание этой позиции
					addColliderToLine();
					// The finished line stays in the scene; clearing the field lets the next press
					// create a new one.
					line = null;                                                                                   //посмертный сброс переменной
				}
			}

			else if (Input.GetMouseButton(0))											                          //когда нажимаем и двигаем
			{
				if (line)
				{
					mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);                                //меняем конечную позицию нашей линии, пока не отпустили кнопку
					mousePos.z = 0.0f;                                                                             //сброс координаты z
					line.SetPosition(1, mousePos);                                                                 //вторая точка для линии - текущая позиция мыши
					// Until the drag passes 0.01 world units the line keeps its default material.
					if (Vector2.Distance(emptyPos.position, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.01)                  //если расстояние от emptyPos до позиции мыши больше 0.01
					{
						line.material = lineMaterial;                                                              // рисуем чёрную линию
					}
				}
			}
		}
	}
	void createLine()                                                        // Создание линии
	{
		line = new GameObject("Line").AddComponent<LineRenderer>();
		// Exactly two points: the press position and the current or release position.
		line.SetVertexCount(2);                                                // 2 точки по умолчанию
		line.SetWidth(0.07f, 0.07f);                                           // ширина линии
		line.SetColors(Color.white, Color.white);                                         // цвет линии - пока белый
		line.useWorldSpace = true;                                                        // задействование пространственного координата 
	}

	void addColliderToLine()
	{
		// A drag shorter than 0.08 world units from the press point gets no collider.
		if (Vector2.Distance(emptyPos.position, Camera.main.ScreenToWorldPoint(Input.mousePosition)) < 0.08)                     //если расстояние от emptyPos до позиции мыши меньше 0.08
		{
			Destroy(line.gameObject);                                                                     //удалить линию
		}
		if (Vector2.Distance(emptyPos.position, Camera.main.ScreenToWorldPoint(Input.mousePosition)) >= 0.08)                    //если расстояние от emptyPos до позиции мыши больше или равно 0.08
		{
			if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
			BoxCollider2D collider = new GameObject("Collider").AddComponent<BoxCollider2D>();           //создание коллайдера для линии
			// LineRemoval lets a tap on the collider delete the whole line.
			collider.gameObject.AddComponent<LineRemoval>();
			collider.transform.parent = line.transform;                                                  //задание коллайдеру родителя

			// Collider length equals the segment length; the 0.07 thickness matches the drawn
			// width.
			float lineWidth = Vector3.Distance(startPos, endPos);
			collider.size = new Vector3(lineWidth, 0.07f, 1f);                                           // изменение размера коллайдера (по ширине 0.07f)

			Vector3 midPos = (startPos + endPos) / 2;                                                    //позиция центра линии
			collider.transform.position = midPos;

			// Slope magnitude, made negative for lines running up-left or down-right. Example:
			// (0,0)→(2,2) gives 1 → 45°, (0,2)→(2,0) gives −1 → −45°. A vertical line divides by
			// 0, which gives float infinity and so 90°.
			float z = Mathf.Abs(startPos.y - endPos.y) / Mathf.Abs(startPos.x - endPos.x);
			if ((startPos.y < endPos.y && startPos.x > endPos.x) || (endPos.y < startPos.y && endPos.x > startPos.x))
			{
				z *= -1.0f;
			}
			z = Mathf.Rad2Deg * Mathf.Atan(z);
			collider.transform.Rotate(0f, 0f, z);

		}
	}
}
